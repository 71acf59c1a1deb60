// Stand-in for the controller's menu display: a seeded tree of pages whose lines are texts, links and variables.
using System.Collections.Generic;

namespace Controller
{
    internal enum LineType { Null = 0, Link = 1, VarRo = 2, VarRw = 3, Text = 4 }

    internal sealed class MenuLine
    {
        public int Id;            // id sent to the client; a click on a link comes back with it
        public LineType Type;
        public string Text;
        public MenuPage Target;   // link target
        public Variable Variable; // variable lines
    }

    internal sealed class MenuPage
    {
        public readonly List<MenuLine> Lines = new List<MenuLine>();
    }

    internal sealed class MenuTree
    {
        public const int StartButton = 0xF101, StopButton = 0xF102, ResetButton = 0xF103;
        public static readonly string[] ButtonTexts = { "Start", "Stop", "Reset" };

        private int _nextId = 1;

        public MenuTree(VariableTable variables)
        {
            Home = new MenuPage();
            var operation = new MenuPage();
            var grid = new MenuPage();
            var parameters = new MenuPage();

            Text(Home, "MAIN MENU");
            Link(Home, "Operation data", operation);
            Link(Home, "Grid", grid);
            Link(Home, "Parameters", parameters);
            Var(Home, "Wind speed", variables.Find("WindSpeed"), false);
            Var(Home, "Turbine", variables.Find("TurbineName"), false);

            Text(operation, "OPERATION DATA");
            Var(operation, "Wind speed", variables.Find("WindSpeed"), false);
            Var(operation, "Generator speed", variables.Find("GenSpeed"), false);
            Var(operation, "Power", variables.Find("Power"), false);
            Var(operation, "Pitch angle", variables.Find("PitchAngle"), false);
            Var(operation, "Nacelle temperature", variables.Find("NacelleTemp"), false);
            Var(operation, "Last service", variables.Find("ServiceTime"), false);
            for (int i = 1; i <= 6; i++)
            {
                Text(operation, "Counter group " + i);
            }
            Link(operation, "Grid", grid);

            Text(grid, "GRID");
            Var(grid, "Voltage", variables.Find("GridVoltage"), false);
            Var(grid, "Frequency", variables.Find("GridFrequency"), false);

            Text(parameters, "PARAMETERS");
            Var(parameters, "Power limit", variables.Find("PowerLimit"), true);
            Var(parameters, "Cut-in wind", variables.Find("CutInWind"), true);
            Var(parameters, "Site name", variables.Find("SiteName"), true);
            Var(parameters, "Turbine", variables.Find("TurbineName"), false);
        }

        public MenuPage Home { get; }

        private void Text(MenuPage page, string text) => page.Lines.Add(new MenuLine { Id = _nextId++, Type = LineType.Text, Text = text });

        private void Link(MenuPage page, string text, MenuPage target) =>
            page.Lines.Add(new MenuLine { Id = _nextId++, Type = LineType.Link, Text = text, Target = target });

        private void Var(MenuPage page, string text, Variable v, bool writable) =>
            page.Lines.Add(new MenuLine { Id = _nextId++, Type = writable ? LineType.VarRw : LineType.VarRo, Text = text, Variable = v });
    }
}
