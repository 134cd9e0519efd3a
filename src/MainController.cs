using RalriLio.Office.WordAddin.PDF;

namespace RalriLio.Office.WordAddin
{
    internal sealed class MainController
    {
        private SettingsFacade facade;

        public static MainController Instance { get { return Nested.instance; } }
        public Profile ActProfile { get; set; }

        public SettingsFacade Settings { get { return facade; } }

        private MainController()
        {
            facade = new SettingsFacade();
        }

        class Nested
        {
            static Nested()
            {
            }

            internal static readonly MainController instance = new MainController();
        }
    }
}
