using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;

namespace Iconifier
{
    /// <summary>
    /// Provides instant access to all applications complete informations, and additional methods to extend it. This class is a singleton.
    /// When an application is selected, the complete icon information to the corresponding icons can be retrieved.
    /// When applications must be added to the AutoComplete list accessed by the applications text box,
    /// only this class needs to be updated accordingly, as the AutoCompletion is taken from here.
    /// </summary>
    /// <remarks>
    /// Derived from <see cref="AutoCompleteStringCollection"/>.
    /// </remarks>
    public sealed class ApplicationAutoCompleteSource : AutoCompleteStringCollection
    {
        #region Constants

        /// <summary>
        /// This constant contains the filename of the CSV file containing autocompletion.
        /// </summary>
        public const string FileName = "autocomplete.csv";

        #endregion

        #region Member Variables

        /// <summary>
        /// This holds the application <-> executable mapping.
        /// </summary>
        StringDictionary applicationsAndTargets;

        #endregion

        #region Properties

        /// <summary>
        /// This property is used to get an instance of this singleton class.
        /// </summary>
        public static ApplicationAutoCompleteSource Instance
        {
            // The instance is created by the static field initializer, so the CSV file is read
            // once, the first time the class is touched.
            get
            {
                return instance;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of this singleton class.
        /// </summary>
        private ApplicationAutoCompleteSource()
        {
            // The dictionary must exist before reading, because a missing or unreadable file only
            // leaves both lists empty.
            applicationsAndTargets = new StringDictionary();
            try
            {
                using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read))
                {
                    using (TextReader reader = new StreamReader(fs, Encoding.UTF8))
                    {
                        string line = "";
                        string[] tokens = null;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Lines starting with ';' are treated as comments and empty lines are
                            // skipped.
                            if (!line.StartsWith(";") && !string.IsNullOrEmpty(line))
                            {
                                tokens = line.Split(new char[] { '|' });
                                // Only lines with exactly one '|' are used; a target containing
                                // '|' makes the whole line be ignored. A name already read, in
                                // any case, is skipped, as AddApplications skips known ones.
                                if (tokens.Length == 2 && !this.ContainsApplication(tokens[0]))
                                {
                                    this.Add(tokens[0]);
                                    // Keys are lower-cased so lookups ignore case.
                                    this.applicationsAndTargets.Add(tokens[0].ToLower(), tokens[1]);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method can be used to add an application and its target to the mapping in this class.
        /// </summary>
        /// <param name="application">The application name.</param>
        /// <param name="target">The target executable.</param>
        public void AddApplicationAndTarget(string application, string target)
        {
            // Throws on a name that is already known, after it was already added to the suggestion
            // list.
            this.Add(application);
            this.applicationsAndTargets.Add(application.ToLower(), target);
        }
        public string GetTarget(string application)
        {
            // Returns null for an unknown application.
            return applicationsAndTargets[application.ToLower()];
        }
        public bool ContainsApplication(string application)
        {
            return applicationsAndTargets.ContainsKey(application.ToLower());
        }
        /// <summary>
        /// Appends every package application not yet known to the CSV file and to the in-memory
        /// lists, and returns how many were added.
        /// </summary>
        public int AddApplications(IconPackage package)
        {
            int added = 0;
            using (FileStream fs = new FileStream(FileName, FileMode.Append, FileAccess.Write))
            {
                using (TextWriter writer = new StreamWriter(fs, Encoding.UTF8))
                {
                    foreach (Icon icon in package.Icons)
                    {
                        if (!this.ContainsApplication(icon.Application))
                        {
                            // The line break goes before each entry, so the file needs no trailing
                            // newline and each new entry starts on a line of its own.
                            writer.Write("\r\n" + icon.Application + "|" + icon.TargetExecutable);
                            this.AddApplicationAndTarget(icon.Application, icon.TargetExecutable);
                            added++;
                        }
                    }
                }
            }
            return added;
        }

        #endregion

        #region ~INNER LIFE~

        /// <summary>
        /// This variable holds the single instance of this class.
        /// </summary>
        private static ApplicationAutoCompleteSource instance = new ApplicationAutoCompleteSource();

        #endregion
    }
}
