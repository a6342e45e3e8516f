/*
 * An immutable dashboard tile: a name, an icon and the command it runs, all fixed at construction.
 */
namespace VALMETRO.App.Models
{
    using Xamarin.Forms;

    public class DashboardItem
    {
        public DashboardItem(string name, string icon, Command command)
        {
            this.Name = name;
            this.Icon = icon;
            this.Command = command;
        }

        public string Icon { get; }

        public Command Command { get; }

        public string Name { get; }
    }
}
