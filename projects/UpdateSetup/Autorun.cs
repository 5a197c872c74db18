/*
 * Appends a [mode] section with a UR entry to autorun.inf in an installation folder. The
 * constructor rejects a missing file, and each Update call writes to the end of the file, so
 * repeated calls add repeated sections.
 */
using System;
using System.IO;

namespace UpdateSetup
{
    public class Autorun
    {
        private Autorun() { }

        public Autorun(string installationPath)
        {
            // The path is joined by plain concatenation, so installationPath needs a trailing
            // separator: "C:\App\" gives "C:\App\autorun.inf".
            this._file = installationPath + "autorun.inf";
            if (!File.Exists(this._file))
            {
                throw new ArgumentException("This file doesn't exist.");
            }
        }

        public void Update(string arg)
        {
            TextWriter _tw = null;
            // Any error while opening or writing is caught and dropped, so the caller gets no
            // signal of failure.
            try
            {
                _tw = new StreamWriter(this._file, true);
                _tw.WriteLine("");
                _tw.WriteLine("[mode]");
                _tw.WriteLine("UR=" + arg);
                _tw.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (_tw != null)
                    _tw.Dispose();
            }
        }

        private string _file;
    }
}
