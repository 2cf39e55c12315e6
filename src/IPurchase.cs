// Listeners of the purchases; nothing calls a member yet.
public interface IPurchase
{
}

public interface IWallet
{
}
