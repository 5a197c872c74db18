/*
 * Carries the native sample pointer and sample count returned by AuraCDAudio.GetSoundBuffer; until
 * they are set it holds IntPtr.Zero and 0, and it never frees the pointer.
 */
using System;

namespace Selvivik.TellMeMore.ContentAccess.Export
{
    public class AuraCDAudioBuffer
    {        
        private IntPtr _buffer = IntPtr.Zero;
        private int _soundSamplesLength = 0;

        public IntPtr Buffer
        {
            get { return this._buffer; }
            set { this._buffer = value; }
        }

        public int SoundSamplesLength
        { 
            get { return this._soundSamplesLength; }
            set { this._soundSamplesLength = value; }
        }      
    }
}
