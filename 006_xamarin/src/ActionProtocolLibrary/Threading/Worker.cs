namespace QuavaRel.ActionProtocol.Threading
{
    internal class Worker<T> : IWorker
    {
        public DoWork<T> Work { get; set; }
        public T Data { get; set; }

        public void DoWork()
        {
            Work(Data);
        }
    }

    internal class Worker<T1, T2> : IWorker
    {
        public DoWork<T1, T2> Work { get; set; }
        public T1 Data1 { get; set; }
        public T2 Data2 { get; set; }

        public void DoWork()
        {
            Work(Data1, Data2);
        }
    }
}
