namespace System.Runtime.CompilerServices
{
    //.net 2.0 no supported attribute
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class | AttributeTargets.Assembly)]
    public class ExtensionAttribute : Attribute { }
}
