using QuavaRel.DiagnosticApp.Core.Interface;

namespace QuavaRel.DiagnosticApp
{
    /// <summary>
    /// Common singleton.
    /// </summary>
    public class CommonSingleton
    {
        /// <summary>
        /// Created by the static initializer, so Instance is never null. CommonInterface stays null
        /// until Init runs.
        /// </summary>
        private static CommonSingleton _instance = new CommonSingleton();

        /// <summary>
        /// Prevents a default instance of the <see cref="QuavaRel.DiagnosticApp.CommonSingleton"/> class from being created.
        /// </summary>
        private CommonSingleton()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static CommonSingleton Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Gets the common interface.
        /// </summary>
        /// <value>The common interface.</value>
        public ICommonInterface CommonInterface
        {
            get; private set;
        }

        /// <summary>
        /// Init the specified Instance.
        /// </summary>
        public static void Init(ICommonInterface commonInterface)
        {
            // Each call replaces the previous interface. Code that reads CommonInterface before
            // the first Init gets null.
            Instance.CommonInterface = commonInterface;
        }
    }
}
