// Stands in for the phone itself as a console program: the start options say what kind of phone it is, the
// screen is printed after each step, and each line on standard input is what a finger does
// (dotnet run --project stubs/Host -- --help).
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace PhoneStandIn
{
    public static class Program
    {
        const string Usage =
            "dotnet run --project stubs/Host [-- OPTIONS]\n" +
            "  --server URL            use a running server stand-in (default: start one in-process on 127.0.0.1)\n" +
            "  --data DIR              the phone's storage folder (default: StandIn.DeviceStorage's)\n" +
            "  --output DIR            where print and share put files (default: <temp>/MemberMobileApp-output)\n" +
            "  --position LAT,LON      the GPS position (default 39.5296,-119.8138)\n" +
            "  --fingerprint accept|reject   a fingerprint reader that accepts or rejects (default: none)\n" +
            "  --rooted                tell the app the device is rooted\n" +
            "PHONEHOST_TRACE=1 in the environment writes the app's exceptions in full to standard error.\n";

        public static async Task<int> Main(string[] args)
        {
            var options = new HostOptions { Out = Console.Out, AnswerDialog = null };
            try
            {
                for (var i = 0; i < args.Length; i++)
                {
                    string Value() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
                    switch (args[i])
                    {
                        case "--server":
                            options.ServerUrl = Value();
                            break;
                        case "--data":
                            options.DataFolder = Value();
                            break;
                        case "--output":
                            options.OutputFolder = Value();
                            break;
                        case "--position":
                            var parts = Value().Split(',');
                            options.Position = (double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
                            break;
                        case "--fingerprint":
                            var answer = Value();
                            options.Fingerprint = answer == "accept" ? true : answer == "reject" ? false : throw new ArgumentException("--fingerprint accept|reject");
                            break;
                        case "--rooted":
                            options.Rooted = true;
                            break;
                        case "--help":
                        case "-h":
                            Console.Write(Usage + PhoneHost.Help);
                            return 0;
                        default:
                            throw new ArgumentException("unknown option " + args[i]);
                    }
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.Write(Usage);
                return 2;
            }

            PhoneHost started;
            try
            {
                started = await PhoneHost.StartAsync(options);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The app could not start: " + ex);
                return 1;
            }
            using (var phone = started)
            {
                Console.Write(PhoneHost.Help);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (Console.IsInputRedirected)
                        Console.WriteLine("> " + line);
                    if (!phone.Execute(line))
                        break;
                }
            }
            return 0;
        }
    }
}
