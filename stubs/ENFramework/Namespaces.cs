// Stand-in for the E-Notebook framework and the libraries it ships: namespaces that the add-ins
// import and take nothing from. A namespace reaches other assemblies only through a type, so each
// holds one empty internal placeholder.
namespace LanveTec.ENFramework.Client.Data { class Placeholder { } }
namespace LanveTec.ENFramework.Client.DataGridAddin { class Placeholder { } }
namespace LanveTec.ENFramework.Client.RefTools { class Placeholder { } }
namespace LanveTec.ENFramework.FormHelpers { class Placeholder { } }
namespace LanveTec.ENFramework.Server.Security { class Placeholder { } }
namespace LanveTec.COE.Framework.COECompoundsService { class Placeholder { } }
namespace LanveTec.COE.Framework.COEConfigurationService { class Placeholder { } }
namespace LanveTec.COE.Framework.COEFormService { class Placeholder { } }
namespace LanveTec.COE.Framework.COEHitListService.ContrainerHitListService { class Placeholder { } }
namespace LanveTec.COE.Framework.COESecurityService { class Placeholder { } }
namespace LanveTec.COE.Framework.Common.Messaging { class Placeholder { } }
namespace LanveTec.COE.Framework.Common.PossibleValues { class Placeholder { } }
namespace LanveTec.COE.Framework.CommonWeb.ServerCommService { class Placeholder { } }
namespace LanveTec.COE.Framework.Controls.Services { class Placeholder { } }
namespace LanveTec.COE.Framework.Controls.Tcl { class Placeholder { } }
namespace LanveTec.COE.Framework.Controls.WebControls { class Placeholder { } }
namespace LanveTec.COE.Framework.Controls.WindowsControls { class Placeholder { } }
namespace LanveTec.COE.Framework.Resources { class Placeholder { } }
namespace LanveTec.COE.Framework.Util { class Placeholder { } }
namespace CslaGenerator.Util { class Placeholder { } }
namespace DevExpress.XtraGrid { class Placeholder { } }
