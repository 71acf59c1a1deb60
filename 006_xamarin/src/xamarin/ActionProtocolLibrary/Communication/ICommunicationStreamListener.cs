namespace QuavaRel.ActionProtocol.Communication
{
    internal interface ICommunicationStreamListener
    {
        void Start();
        void Stop();
    }
}
