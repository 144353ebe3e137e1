/*
 * Defines one interface that initializes a container with a CompoundSelectorAddin and another that
 * adds or checks toolbar items and sets a status bar.
 */
using System.Windows.Forms;

namespace LanveTec.ENMarket.InventoryIntegration
{
    public interface ISimpleSearchContainer
    {
        void Initialize(CompoundSelectorAddin addin);
    }

    public interface ISimpleSearchContainerToolSource
    {
        void AddToolStripItems(ToolStrip toolStrip);
        void CheckToolStripItems(ToolStrip toolStrip);
        void SetStatusBar(StatusStrip statusBar);
    }
}
