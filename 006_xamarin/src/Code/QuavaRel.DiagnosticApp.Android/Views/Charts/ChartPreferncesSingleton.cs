using System.Text;

namespace QuavaRel.DiagnosticApp.Android
{
	/// <summary>
	/// Process-wide chart settings, starting at 20 points and a timeout of 1000. Values change only
	/// through the setters, which reject out-of-range input.
	/// </summary>
	class ChartPreferncesSingleton
	{
		private static readonly ChartPreferncesSingleton _instance = new ChartPreferncesSingleton();

		public static int MaxPoints { get {return 100;} }

		public static int MinPoints { get {return 5;} }

		public static int MaxTimeout { get {return 20000;} }

		public static int MinTimeout { get {return 500;} }

		private ChartPreferncesSingleton()
		{
			NumberOfPoints = 20;
			Timeout = 1000;
		}

		public static ChartPreferncesSingleton Instance
		{
			get
			{
				return _instance;
			}
		}
		public int NumberOfPoints { get; private set; }

		public int Timeout { get; private set; }

		/// <summary>
		/// In 500..20000 inclusive, the value is stored and null is returned. Otherwise a message
		/// naming the range comes back and Timeout stays unchanged. Example: 499 is rejected, 500
		/// is stored.
		/// </summary>
		public string SetTimeout(int timeout)
		{
			var builder = new StringBuilder();

			if (timeout > MaxTimeout || timeout < MinTimeout)
			{
				builder.Append("*").Append(Resource.String.pinVoltageError4.GetResourceString()).Append(" ").Append(Resource.String.chartClearsNumberAttribute.GetResourceString()).Append(" ").Append(MinTimeout).Append(" ").Append(Resource.String.chartClearsNumberAttributeTo.GetResourceString()).Append(" ").Append(MaxTimeout);
				return builder.ToString();
			}

			Timeout = timeout;
			return null;
		}

		/// <summary>
		/// Same contract for 5..100 points: 4 is rejected, 100 is stored.
		/// </summary>
		public string SetNumberOfPoints(int number)
		{
			var builder = new StringBuilder();

			if (number > MaxPoints || number < MinPoints)
			{
				builder.Append("*").Append(Resource.String.pinVoltageError5.GetResourceString()).Append(" ").Append(Resource.String.chartClearsNumberAttribute.GetResourceString()).Append(" ").Append(MinPoints).Append(" ").Append(Resource.String.chartClearsNumberAttributeTo.GetResourceString()).Append(" ").Append(MaxPoints);
				return builder.ToString();
			}

			NumberOfPoints = number;
			return null;
		}
	}
}
