/*
 * Turns a program's command line into startup options. A single string is first split by
 * BreakCommandLine. Parse then skips element 0 and wraps each other argument in CommandOption,
 * which splits "/name=value". Known switches set fields. Anything else goes to
 * NonCommandProcessing, which treats it as a case file or a source path to open. Callers read the
 * results from the read-only properties after construction. Problems are shown as modal warning
 * boxes rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using P2CModel;
using UtilsLib.Utills;
using System.IO;

namespace CommanderControlLib.CmdProcessing
{
    public struct SourceItem
    {
        public string SourcePath;
        public bool isRecursive;

        public SourceItem(string path, bool recursive)
        {
            SourcePath = path;
            isRecursive = recursive;
        }
    }

    public class CommandParser
    {
        /// <summary>
        /// "/wait" is accepted silently and has no effect.
        /// </summary>
        private static readonly List<string> ignoreCommands = new List<string>(new string[] { "/wait" });

        /// <summary>
        /// These defaults hold when the matching switch is absent; a switch only moves its flag
        /// away from the default, so repeating it changes nothing.
        /// </summary>
        private bool showSplash = true;
        private bool logIndexing = false;
        private bool extendedLogs = false;
        private bool passiveMode = false;
        private bool isMountFolders = false;
        private bool enableTaskQueue = true;
        private bool enableTypesTreeUpdate = true;
        private bool calcMD5 = true;
        private bool calcSHA1 = true;
        private bool keywordIndexing = true;

        /// <summary>
        /// Stays null unless "/f" is given a non-empty value.
        /// </summary>
        private SearchOptions searchOptions;

        /// <summary>
        /// Set by "/create", "/case" or a bare .p2c/.cemx argument; whichever comes last wins.
        /// </summary>
        private string casePath = "";
        private string scriptFile = "";
        private string filter = "";
        private string userFolder = "";
        /// <summary>
        /// "/user" fills this only while it is still empty, and "/temp" always overwrites it. So
        /// "/temp=X /user=Y" and "/user=Y /temp=X" both end with X.
        /// </summary>
        private string tempFolder = "";
        private bool createCase = false;
        private bool startIndexing = false;
        /// <summary>
        /// Sources from non-switch arguments, in command-line order.
        /// </summary>
        List<SourceItem> toOpen = new List<SourceItem>();

        /// <summary>
        /// The first token of the split string is skipped by Parse, as for the array form.
        /// </summary>
        public CommandParser(string command)
        {
            Parse(BreakCommandLine(command));
        }

        public CommandParser(string[] command)
        {
            List<string> args = new List<string>(command);
            Parse(args);
        }

        private void Parse(List<string> args)
        {
            try
            {
                // Starts at 1, so args[0] is never treated as an option.
                for (int i = 1; i < args.Count; i++)
                {
                    // Parse lower-cases again here so that "/Case=x", whose name CommandOption
                    // keeps as typed, still matches "/case".
                    CommandOption cmdOption = new CommandOption(args[i]);
                    switch (cmdOption.Command.ToLower())
                    {
                        // "/w" and "/ini" are known switches that this parser accepts and ignores.
                        case "/w":
                        case "/ini":
                            break;

                        case "/notaskqueue":
                            enableTaskQueue = false;
                            break;

                        case "/notypesupdate":
                            enableTypesTreeUpdate = false;
                            break;

                        case "/extlogs":
                            extendedLogs = true;
                            break;

                        case "/logindexing":
                            logIndexing = true;
                            break;

                        case "/ns":
                            showSplash = false;
                            break;

                        // When the named file already exists, NameChecker builds a different
                        // unique name instead of using it.
                        case "/create":
                            casePath = cmdOption.CommandParameter;
                            if (File.Exists(casePath))
                                casePath = NameChecker.CreateUniqueFileName(casePath);
                            createCase = true;
                            break;

                        case "/startindexing":
                            startIndexing = true;
                            break;

                        case "/disablecalcmd5":
                            calcMD5 = false;
                            break;

                        case "/disablecalcsha1":
                            calcSHA1 = false;
                            break;

                        case "/disablekeywordindexing":
                            keywordIndexing = false;
                            break;

                        // "/case" is tried in the default case folder first and then as given. If
                        // neither file exists, a warning is shown and casePath is cleared.
                        case "/case":
                            casePath = NameChecker.PathCombine(ProjectsDefinition.DefaultCaseFolder, cmdOption.CommandParameter);
                            if (File.Exists(casePath))
                                break;
                            casePath = cmdOption.CommandParameter;
                            if (File.Exists(casePath))
                                break;
                            DisplayWarning("WrongCmdCase", cmdOption.CommandParameter);
                            casePath = "";
                            break;

                        // "/r" is tried in the reverse order: as given first, then in the default
                        // case folder. It is cleared with a warning if neither exists.
                        case "/r":
                            scriptFile = cmdOption.CommandParameter;
                            if (!File.Exists(scriptFile))
                                scriptFile = NameChecker.PathCombine(ProjectsDefinition.DefaultCaseFolder, scriptFile);

                            if (!File.Exists(scriptFile))
                            {
                                DisplayWarning("WrongCmdScriptFile", cmdOption.CommandParameter);
                                scriptFile = "";
                            }
                            break;

                        // An empty value leaves searchOptions null. Unsupported operators or bad
                        // dates in the filter throw, and the catch below then ends parsing.
                        case "/f":
                            filter = cmdOption.CommandParameter;
                            if (filter.Length == 0)
                                break;
                            searchOptions = new SearchOptions();
                            searchOptions.ParseSearchOptions(filter);
                            break;

                        // The folder must exist. Otherwise a warning is shown and userFolder keeps
                        // its old value.
                        case "/user":
                            if (!Directory.Exists(cmdOption.CommandParameter))
                            {
                                DisplayWarning("WrongCmdUserFolder", cmdOption.CommandParameter);
                                break;
                            }
                            userFolder = cmdOption.CommandParameter;
                            if (tempFolder.Length == 0)
                                tempFolder = userFolder;

                            break;

                        case "/temp":
                            if (!Directory.Exists(cmdOption.CommandParameter))
                            {
                                DisplayWarning("WrongCmdTempFolder", cmdOption.CommandParameter);
                                break;
                            }
                            tempFolder = cmdOption.CommandParameter;
                            break;

                        case "/noask":
                            passiveMode = true;
                            break;

                        case "/mountfolders":
                            isMountFolders = true;
                            break;

                        default:
                            NonCommandProcessing(cmdOption);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                DisplayWarning("CmdProcessError", ex.Message);
            }
        }

        /// <summary>
        /// Splits on spaces but keeps quoted parts in one token, with the quotes left in the token.
        /// For `a "b c" d` the trace gives `a`, `"b c"`, `d`. Each extra space between tokens
        /// yields an empty string, and callers skip those.
        /// </summary>
        public static List<string> BreakCommandLine(string command)
        {
            List<string> args = new List<string>();

            StringBuilder sb = new StringBuilder();

            // True only for the character right after a quote. That next character decides whether
            // the quote opens a segment (non-space) or closes one (space).
            bool doubleCotes = false;
            // Depth of open quoted segments. A space splits only at depth 0 and is kept inside the
            // token otherwise.
            int skip = 0;

            foreach (char c in command)
            {
                switch (c)
                {
                    case ' ':
                        if (doubleCotes)
                        {
                            if (skip > 0)
                                skip--;
                            doubleCotes = false;
                        }

                        if (skip == 0)
                        {
                            args.Add(sb.ToString());
                            // Clears the buffer so it can be reused for the next token.
                            sb = sb.Remove(0, sb.Length);
                        }
                        else
                            sb.Append(c);
                        break;

                    case '"':
                        doubleCotes = true;
                        sb.Append(c);
                        break;

                    default:
                        sb.Append(c);
                        if (doubleCotes)
                        {
                            skip++;
                            doubleCotes = false;
                        }
                        break;
                }
            }

            // The final token has no trailing space to flush it, so it is added here. A trailing
            // space leaves the buffer empty, and nothing extra is added.
            if (sb.Length > 0)
                args.Add(sb.ToString());

            return args;
        }

        #region Command properties

        public bool EnableTaskQueue
        {
            get { return enableTaskQueue; }
        }

        public bool EnableTypesTreeUpdate
        {
            get { return enableTypesTreeUpdate; }
        }

        public bool LogIndexing
        {
            get { return logIndexing; }
        }

        public bool ExtendedLogs
        {
            get { return extendedLogs; }
        }

        public bool ShowSplash
        {
            get { return showSplash; }
        }

        public bool PassiveMode
        {
            get { return passiveMode; }
        }

        public string CasePath
        {
            get { return casePath; }
        }

        public string ScriptFile
        {
            get { return scriptFile; }
        }

        public string Filter
        {
            get { return filter; }
        }

        public string UserFolder
        {
            get { return userFolder; }
        }

        public string TempFolder
        {
            get { return tempFolder; }
        }

        public bool IsMountFolders
        {
            get { return isMountFolders; }
        }

        public List<SourceItem> ToOpen
        {
            get { return toOpen; }
        }

        public SearchOptions SearchOptions
        {
            get { return searchOptions; }
        }

        public bool CreateCase
        {
            get { return createCase; }
        }

        /// <summary>
        /// Reflects "/startindexing".
        /// </summary>
        public bool NeedIndexing
        {
            get { return startIndexing; }
        }

        public bool NeedCalcMD5
        {
            get { return calcMD5; }
        }

        public bool NeedCalcSHA1
        {
            get { return calcSHA1; }
        }

        public bool NeedKeywordIndexing
        {
            get { return keywordIndexing; }
        }

        #endregion Command properties

        #region Processing functions

        /// <summary>
        /// Handles every argument that is not a known switch. Unknown switches warn, quoted paths
        /// are unwrapped, case files set casePath, and everything else is queued for opening.
        /// </summary>
        private void NonCommandProcessing(CommandOption commandOption)
        {
            // Command is lower-cased by CommandOption only when it is a switch with no '=' parameter.
            if (ignoreCommands.Contains(commandOption.Command))
                return;

            // This also catches unknown switches with "=value", whose names are compared as typed.
            if (commandOption.Command.StartsWith("/"))
            {
                DisplayWarning("UnknownCmd", commandOption.Command);
                return;
            }

            // Removes quotes from both ends, so `"C:\a b\*.E01"` becomes `C:\a b\*.E01`. A token
            // of only quotes or an empty token is dropped.
            string path = commandOption.Command.Trim(new char[] { '"' });
            if (path.Length == 0)
                return;

            // The extension check keeps letter case. The path is tried as given, then in the
            // default case folder. If neither exists, the path as given is kept and no warning is
            // shown.
            if (path.EndsWith(".p2c") || path.EndsWith(".cemx"))
            {
                if (File.Exists(path))
                    casePath = path;
                else
                {
                    casePath = NameChecker.PathCombine(ProjectsDefinition.DefaultCaseFolder, path);
                    if (!File.Exists(casePath))
                        casePath = path;
                }
            }
            else
            {
                // A leading '+' requests recursion: "+C:\img\*.E01" is stored as "C:\img\*.E01"
                // with isRecursive true. Existence is not checked here.
                bool recursive = path[0] == '+';
                if (recursive)
                    path = path.Substring(1);

                toOpen.Add(new SourceItem(path, recursive));
            }
        }

        /// <summary>
        /// The resource message is a format string whose {0} receives the parameter. The box is
        /// modal, so parsing waits until it is dismissed.
        /// </summary>
        private void DisplayWarning(string msgCode, string parameter)
        {
            MessageBox.Show(string.Format(Common.ResourceManager.GetMessage(msgCode), parameter),
                Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion Processing functions

        #region Auxiliary functions

        /// <summary>
        /// Splits one argument into a switch name and an optional value.
        /// </summary>
        private class CommandOption
        {
            private string command = "";
            private string commandParameter = "";

            public string Command
            {
                get { return command; }
            }

            public string CommandParameter
            {
                get { return commandParameter; }
            }

            public CommandOption(string parameter)
            {
                List<string> args = new List<string>();

                if (parameter.StartsWith("/"))
                {
                    // Only the first '=' splits, so "/f=a=b" gives the name "/f" and the value
                    // "a=b".
                    int pos = parameter.IndexOf('=');
                    if (pos != -1)
                    {
                        args.Add(parameter.Substring(0, pos));
                        args.Add(parameter.Substring(pos + 1, parameter.Length - pos - 1));
                    }
                    else
                        args.Add(parameter);
                }
                else
                    args.Add(parameter);

                // Only the name of a value-less switch is lower-cased here; a path keeps its letters.
                // Parse lower-cases again before its switch.
                if (args.Count == 1)
                    command = parameter.StartsWith("/") ? args[0].ToLower() : args[0];
                else if (args.Count == 2)
                {
                    command = args[0];
                    // A value starting with a quote has its first and last characters dropped, so
                    // `"C:\x y"` becomes `C:\x y`.
                    if (args[1].Length > 1 && args[1][0] == '\"')
                        commandParameter = args[1].Substring(1, args[1].Length - 2);
                    else
                        commandParameter = args[1];
                }
                else
                    MessageBox.Show(string.Format(Common.ResourceManager.GetMessage("WrongCmdParameter"), parameter),
                        Common.ResourceManager.GetHeader("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion Auxiliary functions
    }
}
