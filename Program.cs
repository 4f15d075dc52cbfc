namespace MelleTra
{
    /// <summary>The start: opens the form named by the first argument, Form116 when none is named.</summary>
    public static class Program
    {
        public static readonly Dictionary<string, Func<Form>> Forms = new()
        {
            ["Form2"] = () => new Form2(),
            ["Form5"] = () => new Form5(),
            ["Form103"] = () => new Forms.Form103(),
            ["Form107"] = () => new Forms.Form107(),
            ["Form108"] = () => new Forms.Form108(),
            ["Form109"] = () => new Forms.Form109(),
            ["Form110"] = () => new Forms.Form110(),
            ["Form111"] = () => new Forms.Form111(),
            ["Form114"] = () => new Forms.Form114(),
            ["Form116"] = () => new Forms.Form116.Form116(),
        };

        public static Form CreateForm(string name) => Forms.TryGetValue(name, out var create) ? create() : null;

        [STAThread]
        static void Main(string[] args)
        {
            var form = CreateForm(args.Length > 0 ? args[0] : "Form116");
            if (form == null)
            {
                Console.Error.WriteLine("Forms: " + string.Join(", ", Forms.Keys));
                Environment.Exit(1);
            }
            Application.EnableVisualStyles();
            Application.Run(form);
        }
    }
}
