namespace FastReport.Forms
{
    /// <summary>
    /// The product groups the CIS wizard treats apart; each value is the group's place in the wizard's
    /// product group list (see CISWizardForm.Localize). Tobacco is the first group (tobacco, transport
    /// packaging), laid out on the marking-label template; PreserveTrim is light industry, Milk dairy
    /// products and Water packaged water, which offer a choice of barcodes. The other groups get a
    /// Datamatrix code.
    /// </summary>
    internal enum CISType
    {
        Tobacco = 0,
        PreserveTrim = 3,
        Milk = 10,
        Water = 11
    }
}
