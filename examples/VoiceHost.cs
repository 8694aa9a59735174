// The calling application's part, and no more: host the event listener, start one voice process
// for an agent, print every event that arrives and run the commands of a command file.
//
//   VoiceHost.exe <command file> [<config file>]
//
// One command a line: a public method of VoiceCommandManager_Remote and its arguments, separated by
// spaces ("" is an empty string, a list is comma-separated), or "wait <ms>". $line stands for the
// line ID of the latest call-line event. A config file given runs the host with that configuration.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using VoiceLibrary;

class VoiceHost
{
    static string lastLine = "";

    static int Main(string[] args)
    {
        string[] commands = File.ReadAllLines(args[0]);
        if (args.Length > 1)
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = Path.GetFullPath(args[1]) };
            return AppDomain.CreateDomain("host", null, setup).ExecuteAssembly(typeof(VoiceHost).Assembly.Location, new[] { Path.GetFullPath(args[0]) });
        }
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

        VoiceClient.GetInstance().Start();
        var cm = new VoiceCommandManager_Remote("agent1", "5001");
        Console.WriteLine("CMID " + cm.CMID);
        var em = new VoiceEventManager_Remote(cm.CMID);
        em.OnCallLineEvent += (line, type, data) =>
        {
            lastLine = line;
            Console.WriteLine("line " + line + " " + type + " " + string.Join(" ", typeof(EventData).GetProperties()
                .Select(p => new { p.Name, Value = Show(p.GetValue(data)) }).Where(p => p.Value != "").Select(p => p.Name + "=" + p.Value)));
        };
        em.OnAgentEvent += (type, data) => Console.WriteLine("agent " + type + " " + Show(data));
        em.TSEvent += (name, data) => Console.WriteLine("ts " + name + " " + Show(data));

        foreach (string command in commands.Where(c => c.Trim() != "" && !c.StartsWith("#")))
        {
            string[] words = command.Trim().Split(' ').Select(w => w == "\"\"" ? "" : w.Replace("$line", lastLine)).ToArray();
            if (words[0] == "wait")
            {
                Thread.Sleep(int.Parse(words[1]));
                continue;
            }
            var method = typeof(VoiceCommandManager_Remote).GetMethods().FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1);
            if (method == null)
            {
                Console.WriteLine("> " + command.Trim() + ": no such command");
                continue;
            }
            object[] values = method.GetParameters().Select((p, i) => Parse(words[i + 1], p.ParameterType)).ToArray();
            object result = method.Invoke(cm, values);
            Console.WriteLine("> " + command.Trim() + " = " + Show(result) + " " + string.Join(" ", values.Where((v, i) => method.GetParameters()[i].ParameterType.IsByRef).Select(Show)));
        }
        cm.DeleteInstance();
        return 0;
    }

    static object Parse(string word, Type type)
    {
        type = type.IsByRef ? type.GetElementType() : type;
        if (type == typeof(List<string>)) return word.Split(',').ToList();
        if (type == typeof(object)) return null;
        return Convert.ChangeType(word, type);
    }

    static string Show(object value)
    {
        if (value == null) return "";
        if (value is string) return (string)value;
        if (value is IEnumerable) return "[" + string.Join(",", ((IEnumerable)value).Cast<object>().Select(Show)) + "]";
        if (value.GetType().Namespace == "VoiceLibrary") return "{" + string.Join(" ", value.GetType().GetProperties().Select(p => p.Name + "=" + Show(p.GetValue(value)))) + "}";
        return value.ToString();
    }
}
