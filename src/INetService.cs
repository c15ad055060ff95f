/// <summary>
/// Holds the game's one network service. INetService.Service is the NetService (src/NetService.cs):
/// one thing under two names.
/// </summary>
public static class INetService
{
    public static NetService Service;

    public static void Init()
    {
        Service = new NetService();
    }
}
