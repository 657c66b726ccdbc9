/*
 * Declares the application's routed UI commands as static fields created once per process. Each
 * command is built by the same helper from a display text and a name, with CommandLibrary as the
 * owner type. Commands for room, zone and grid editing sit next to calculate, report, help, about
 * and quit.
 */
namespace Tornevel.MassCalculator.Controllers
{
    using System.Windows.Input;

    public static class CommandLibrary
    {
        public static readonly RoutedUICommand AddRoom = CreateCommand("Добавить помещение", "addRoom");

        public static readonly RoutedUICommand RemoveRoom = CreateCommand("Удалить помещение", "removeRoom");

        public static readonly RoutedUICommand AddZone = CreateCommand("Добавить зону", "addZone");

        public static readonly RoutedUICommand RemoveZone = CreateCommand("Удалить зону", "removeZone");

        public static readonly RoutedUICommand ConvertToCentralized = CreateCommand("Преобразовать в централизованную", "convertToCentralized");

        public static readonly RoutedUICommand Quit = CreateCommand("Выход", "quit");

        public static readonly RoutedUICommand Calculate = CreateCommand("Рассчитать", "calculate");

        public static readonly RoutedUICommand Report = CreateCommand("Отчет", "report");

        public static readonly RoutedUICommand ShowUserManual = CreateCommand("Справка", "showUserManual");

        public static readonly RoutedUICommand Edit = CreateCommand("Изменить", "edit");

        public static readonly RoutedUICommand Insert = CreateCommand("Добавить", "insert");

        public static readonly RoutedUICommand Delete = CreateCommand("Удалить", "delete");

        /// <summary>
        /// The command name "about" differs from the field name ShowAbout.
        /// </summary>
        public static readonly RoutedUICommand ShowAbout = CreateCommand("О программе", "about");

        /// <summary>
        /// The text becomes the command's user-facing label and the name its identifier. Every
        /// command shares CommandLibrary as its owner type.
        /// </summary>
        private static RoutedUICommand CreateCommand(string text, string name)
        {
            return new RoutedUICommand(text, name, typeof(CommandLibrary));
        }
    }
}
