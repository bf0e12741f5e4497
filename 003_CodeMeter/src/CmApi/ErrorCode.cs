namespace CmApi
{
    /// <summary>
    /// The outcome of a call to the licence web service, as CmApiResult carries it; None is
    /// success. It follows PelmeZa.CodeMeterWrapper.ReturnType of the older gateway client.
    /// </summary>
    public enum ErrorCode
    {
        None,
        ServerError,
        MoreThanOneTicket,
        MD5HashError,
        NotConfirmedByServer,
        UnknownError
    }
}
