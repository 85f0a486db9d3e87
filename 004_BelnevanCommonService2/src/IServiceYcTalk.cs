namespace Belnevan.CommonService2
{
    /// <summary>
    /// The chat client that the top panel's hidden chat item starts.
    /// </summary>
    public interface IServiceYcTalk
    {
        void StartFTalkExe();
    }
}
