/*
 * Base for accessors that tie a catalog buffer kind to a fixed element size and decode one
 * response into a record value.
 */
namespace CodeMeter;

internal abstract class RecordAccessor
{
    public ActivationClient.BufferTable.BufferKind Kind;

    protected int ElementSize;

    public abstract int GetSize();

    public abstract void SetSize(int size);

    public abstract object Read(CodeMeterSession.ExtendedResponseWithData response);
}
