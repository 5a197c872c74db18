/*
 * A major.minor pair used for installed and target versions. Declared in UpdateSetup, it takes
 * precedence over System.Version here. It has no comparison, so callers compare Major and Minor
 * themselves.
 */
using System;


namespace UpdateSetup
{
    public class Version
    {
      
        public Version()
        {
            this._minor = 0;
            this._major = 0;
        }

        public Version(int major, int minor)
        {
            this._major = major;
            this._minor = minor;
        }

        public int Major { get { return this._major; } }
        public int Minor { get { return this._minor; } }

        public override string ToString()
        {
            return this._major.ToString() + "." + this._minor.ToString();
        }

        private int _minor;
        private int _major;
    }
}
