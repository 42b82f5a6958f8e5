namespace VALDEZO.Contracts
{
}
