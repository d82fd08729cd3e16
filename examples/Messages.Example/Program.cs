/*
 * Takes one folder path from the command line and builds default scan settings aimed at it, using
 * the language detected from the folder. It wraps those settings in a project, a scan result and a
 * start-scan message. It then round-trips that message through MessagePack and through JSON and
 * prints the main fields of each copy. It returns 1 when the argument count is wrong or the folder
 * is missing, and 0 otherwise.
 */
using System;
using System.IO;
using MessagePack;
using Messages.DataContracts;
using Messages.DataContracts.Queue;
using Messages.Extensions;
using Messages.JsonConverters;
using Newtonsoft.Json;

namespace Messages.Example
{
    /// <summary>
    /// Builds the message that starts a scan of a folder, writes it as MessagePack and as JSON and
    /// reads both back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is accepted; none or several print the usage line and exit with
            // 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Messages.Example <folder>");
                return 1;
            }

            if (!Directory.Exists(args[0]))
            {
                Console.Error.WriteLine($"error: no such folder: {args[0]}");
                return 1;
            }

            var folder = Path.GetFullPath(args[0]);
            var language = ProgrammingLanguageDetector.DetectLanguageByEntryFolder(folder);

            IScanSettings settings = new ScanSettings().SetDefaults();
            settings.Common.ProgrammingLanguage = language;
            // The language is stored first, then folded into the application type together with
            // the analysis flags; a null UsePmAnalysis counts as false here.
            settings.Common.ScanAppType = settings.Common.ScanAppType.SetMainLanguage(
                language, settings.PmTaint.UsePmAnalysis.GetValueOrDefault(), settings.PmTaint.UseTaintAnalysis);
            settings.SetScanTargetWithExistsCheck(folder);

            // Trimming the separator keeps a path such as "/src/app/" from yielding an empty name,
            // so it yields "app".
            var project = new Project(settings) { Name = Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar)) };
            var scanResult = new ScanResult(project.Id, settings);
            var message = new StartScanMessage(scanResult, settings);

            var packed = MessagePackSerializer.Serialize(message);
            var json = JsonConvert.SerializeObject(message);
            // Only the JSON read gets the settings converter; the write above uses Json.NET
            // defaults.
            var jsonSettings = new JsonSerializerSettings { Converters = { new ScanSettingsConverter() } };

            // The MessagePack size is counted in bytes and the JSON size in characters.
            Print($"MessagePack ({packed.Length} bytes)", MessagePackSerializer.Deserialize<StartScanMessage>(packed));
            Print($"JSON ({json.Length} chars)", JsonConvert.DeserializeObject<StartScanMessage>(json, jsonSettings));
            return 0;
        }

        private static void Print(string form, StartScanMessage message)
        {
            Console.WriteLine($"{form}: id {message.Id}, scan target {message.Settings.Common.ScanTarget}, " +
                $"language {message.Settings.Common.ProgrammingLanguage}, ScanAppType {message.Settings.Common.ScanAppType}");
        }
    }
}
