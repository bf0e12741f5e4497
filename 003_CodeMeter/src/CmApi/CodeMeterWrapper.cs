namespace CmApi
{
    /// <summary>
    /// The wizard and CmWebApi reach the licence runtime through CmApi.CodeMeterWrapper; the
    /// runtime calls themselves stand in PelmeZa.CodeMeterWrapper, whose static members this name
    /// shares.
    /// </summary>
    public class CodeMeterWrapper : PelmeZa.CodeMeterWrapper
    {
    }
}
