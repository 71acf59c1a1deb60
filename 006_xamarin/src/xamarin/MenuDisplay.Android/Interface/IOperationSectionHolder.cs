namespace QuavaRel.DiagnosticApp.Android
{
    /// <summary>
    /// This interface will show and hide operation control sections in OperationSectionControlAdapter
    /// </summary>
    public interface IOperationSectionHolder
    {
        /// <summary>
        /// Set the section visibility parameter and show it
        /// </summary>
        /// <param name="section">target section</param>
        void UpSection(OperationSection section);

        /// <summary>
        /// Set the section visibility parameter and hide it
        /// </summary>
        /// <param name="section">target section</param>
        void DownSection(OperationSection section);
    }
}
