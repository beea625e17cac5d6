// Stand-in for the app's server, on loopback: the app's WWW reaches it as its proxy (WWW_PROXY).
// backkey.php answers the "key|secret" that the codes file lists for the posted keycode, else "0";
// jubao.php appends each report's "phone|picname" to the reports file and answers "1".
// Start: dotnet run --project stubs/AppServer [-- CODES_FILE REPORTS_FILE PORT]; dotnet run starts it in
// its own folder, where codes.txt lists the code 1234 and reports.txt is written.
public static class AppServer
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "codes.txt", args.Length > 1 ? args[1] : "reports.txt",
            args.Length > 2 ? int.Parse(args[2]) : 8077).WaitForShutdown();
    }

    /// <summary>Each line of the codes file: code|key|secret.</summary>
    public static WebApplication Start(string codesFile, string reportsFile, int port)
    {
        WebApplication app = WebApplication.Create();
        app.MapPost("/timebox_weixin/backkey/backkey.php", async (HttpRequest request) =>
        {
            string code = (await request.ReadFormAsync())["keycode"];
            string line = File.ReadLines(codesFile).FirstOrDefault(l => l.Split('|')[0] == code);
            return line == null ? "0" : line.Substring(code.Length + 1);
        });
        app.MapPost("/timebox_weixin/hitsave/jubao.php", async (HttpRequest request) =>
        {
            IFormCollection form = await request.ReadFormAsync();
            File.AppendAllText(reportsFile, form["phone"] + "|" + form["picname"] + "\n");
            Console.WriteLine("report: " + form["phone"] + "|" + form["picname"]);
            return "1";
        });
        app.Urls.Add("http://127.0.0.1:" + port);
        app.Start();
        return app;
    }
}
