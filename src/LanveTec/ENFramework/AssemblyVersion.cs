using System.Reflection;

/**
 *  \brief Static Class AssemblyVersion.
 *  
 *  This Class provides all Assembly information and the information about the version of the software.
 **/
namespace LanveTec.ENFramework
{
	/// <summary>
	/// Change the Version numbers and strings in the AssemblyInfo.cs file.
	/// </summary>
    internal class AssemblyVersion
    {
        /// <summary>
        /// Copyright information of the assembly.
        /// </summary>
        public const string AssemblyCopyright = "© Copyright 1998-2018 GalleVan Informatics, Inc.";
        /// <summary>
        /// Company string of the Assembly
        /// </summary>
        public const string AssemblyCompany = "GalleVan";
        /// <summary>
        /// Product string of the Assembly
        /// </summary>
        public const string AssemblyProduct = "E-Notebook";
        /// <summary>
        /// Description string of the Assembly
        /// </summary>
        public const string AssemblyDescription = "E-Notebook 17.1.1.0";
        /// <summary>
        /// Configuration string of the Assembly
        /// </summary>
        public const string AssemblyConfiguration = "";
        /// <summary>
        /// Developer info of the Assembly
        /// </summary>
        public const string AssemblyTrademark = "";
        /// <summary>
        /// Culture or neutral string of the Assembly
        /// </summary>
        public const string AssemblyCulture = "";
        /// <summary>
        /// Version number of the product.
        /// </summary>
        public const string VersionShort = "17.1";
        /// <summary>
        /// Version number of the Assembly
        /// </summary>
        public const string Version = "17.1.1.0";
        /// <summary>
        /// File version number of the Assembly
        /// </summary>
        public const string FileVersion = "17.1.1.0052";
    }
}
