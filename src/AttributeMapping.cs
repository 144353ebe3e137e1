/*
 * Holds one configured attribute mapping as a database field name, an alias and a mapped flag.
 * InvCompoundConfig builds these from configuration XML and writes them back.
 */
namespace LanveTec.ENMarket.InventoryIntegration
{
	/// <summary> Summary description for AttributeMapping. </summary>
    internal class AttributeMapping
	{

		#region Constructor
		/// <summary>
		/// Values are stored as given with no checks; empty keys or values are filtered only by the
		/// configuration code that reads and writes them.
		/// </summary>
		public AttributeMapping(string DBField, string Alias, bool Mapped)
		{
			_dbfield = DBField;
			_alias = Alias;
			_mapped = Mapped;
		}

		#endregion
		#region Properties

		public string DBField
		{
			get{ return _dbfield; }
			set{ _dbfield = value; }
		}

		public string Alias
		{
			get{ return _alias; }
			set{ _alias = value; }
		}

		public bool Mapped
		{
			get{ return _mapped; }
			set{ _mapped = value; }
		}

		#endregion
		#region Data Members

		private string _dbfield;
		private bool _mapped;
		private string _alias;

		#endregion
	}
}
