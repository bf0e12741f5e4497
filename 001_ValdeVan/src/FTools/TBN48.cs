namespace TBN48
{
}
