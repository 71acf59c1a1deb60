namespace QuavaRel.MenuProtocol.Threading
{
	internal class Worker : IWorker
	{
		public DoWork work { get; set; }

		public void DoWork()
		{
			work();
		}
	}

	internal class Worker<T> : IWorker
	{
		public DoWork<T> work { get; set; }
		public DoWork<T> Work { set => work = value; }  // the action protocol's name
		public T Data { get; set; }

		public void DoWork()
		{
			work(Data);
		}
	}

	internal class Worker<T1, T2> : IWorker
	{
		public DoWork<T1, T2> work { get; set; }
		public DoWork<T1, T2> Work { set => work = value; }  // the action protocol's name
		public T1 Data1 { get; set; }
		public T2 Data2 { get; set; }

		public void DoWork()
		{
			work(Data1, Data2);
		}
	}
}
