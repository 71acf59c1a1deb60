using System.Windows.Input;

namespace GALSAZA.Core.Helpers
{
    public static class CommandExtensions
    {
        public static void Execute(this ICommand command)
        {
            command.Execute(null);
        }
    }
}
