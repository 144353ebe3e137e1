namespace LanveTec.ENMarket.InventoryIntegration.CowsWebService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CheckContainerGroupSecurityForELNCompletedEventHandler(object sender, CheckContainerGroupSecurityForELNCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CheckContainerGroupSecurityForELNSSOCompletedEventHandler(object sender, CheckContainerGroupSecurityForELNSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CheckLocationGroupSecurityForELNCompletedEventHandler(object sender, CheckLocationGroupSecurityForELNCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CheckLocationGroupSecurityForELNSSOCompletedEventHandler(object sender, CheckLocationGroupSecurityForELNSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CheckStructureAsStringArrayCompletedEventHandler(object sender, CheckStructureAsStringArrayCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CheckStructureCompletedEventHandler(object sender, CheckStructureCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void ConvertToCommonUnitCompletedEventHandler(object sender, ConvertToCommonUnitCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void ConvertToCommonUnitSSOCompletedEventHandler(object sender, ConvertToCommonUnitSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CreateBatchCompletedEventHandler(object sender, CreateBatchCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CreateContainerCompletedEventHandler(object sender, CreateContainerCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CreateContainerSSOCompletedEventHandler(object sender, CreateContainerSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CreateContainerSingleClickCompletedEventHandler(object sender, CreateContainerSingleClickCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void CreateContainerSingleClickSSOCompletedEventHandler(object sender, CreateContainerSingleClickSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void EchoStringCompletedEventHandler(object sender, EchoStringCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void FetchContainerIDViaBarcodeCompletedEventHandler(object sender, FetchContainerIDViaBarcodeCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void FetchContainerIDViaBarcodeSSOCompletedEventHandler(object sender, FetchContainerIDViaBarcodeSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void FetchContainerRemainingQuantityCompletedEventHandler(object sender, FetchContainerRemainingQuantityCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void FetchSubstanceHazardsCompletedEventHandler(object sender, FetchSubstanceHazardsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetContDataFromBarcodeCompletedEventHandler(object sender, GetContDataFromBarcodeCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetContDataFromBarcodeProcCompletedEventHandler(object sender, GetContDataFromBarcodeProcCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetContDataFromBarcodeSSOCompletedEventHandler(object sender, GetContDataFromBarcodeSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetContainerFieldsCompletedEventHandler(object sender, GetContainerFieldsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetContainerFieldsSSOCompletedEventHandler(object sender, GetContainerFieldsSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetINVUserSettingsCompletedEventHandler(object sender, GetINVUserSettingsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetINVUserSettingsSSOCompletedEventHandler(object sender, GetINVUserSettingsSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetInvLocationsCompletedEventHandler(object sender, GetInvLocationsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetInvLocationsSSOCompletedEventHandler(object sender, GetInvLocationsSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetInvUserSettingsRequiredFieldsCompletedEventHandler(object sender, GetInvUserSettingsRequiredFieldsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetInventoryLocationsCompletedEventHandler(object sender, GetInventoryLocationsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetPermanentRegBatchFromTempIDAsStringArrayCompletedEventHandler(object sender, GetPermanentRegBatchFromTempIDAsStringArrayCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetPermanentRegBatchFromTempIDCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetPrivilegesCompletedEventHandler(object sender, GetPrivilegesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void GetPrivilegesSSOCompletedEventHandler(object sender, GetPrivilegesSSOCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.33440")]
    public delegate void TranslateNames2IDsCompletedEventHandler(object sender, TranslateNames2IDsCompletedEventArgs e);
}
