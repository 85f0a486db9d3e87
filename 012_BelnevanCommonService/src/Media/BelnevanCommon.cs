/*
 * Declares thirteen sound classes: success, error, cancel and one for each digit from 0 to 9. Each
 * class overrides InitSound to hand one WAV file path to InitSoundCore in the BelnevanSound base
 * class. Adding a new sound follows the same pattern: derive from BelnevanSound and pass its file
 * path.
 */
namespace Belnevan.CommonService.Media
{
    /// <summary>
    /// 成功
    /// </summary>
    public class BelnevanOkay : BelnevanSound
    {
        /// <summary>
        /// The path is relative, with a backslash separator, and points into a WAV folder. Each
        /// subclass differs only in this string.
        /// </summary>
        protected override void InitSound()
        {
            string OkPath = @"WAV\ok.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 失败
    /// </summary>
    public class BelnevanError : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\error.wav";
            InitSoundCore(OkPath);
        }
    }
    
    /// <summary>
    /// 取消：清除
    /// </summary>
    public class BelnevanCancel : BelnevanSound
    {
        protected override void InitSound()
        {
            // This file name is upper-case (CE.WAV), unlike the others in this file.
            string OkPath = @"WAV\CE.WAV";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 零
    /// </summary>
    public class BelnevanZero : BelnevanSound
    {
        protected override void InitSound()
        {
            // Each digit class loads the file named after its digit, e.g. BelnevanZero loads 0.wav
            // and BelnevanNine loads 9.wav.
            string OkPath = @"WAV\0.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 1
    /// </summary>
    public class BelnevanOne : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\1.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 2
    /// </summary>
    public class BelnevanTwo : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\2.wav";
            InitSoundCore(OkPath);
        }
    }
    
    /// <summary>
    /// 3
    /// </summary>
    public class BelnevanThree : BelnevanSound 
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\3.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 4
    /// </summary>
    public class BelnevanFour : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\4.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 5
    /// </summary>
    public class BelnevanFive : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\5.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 6
    /// </summary>
    public class BelnevanSix : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\6.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 7
    /// </summary>
    public class BelnevanSeven : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\7.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 8
    /// </summary>
    public class BelnevanEight : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\8.wav";
            InitSoundCore(OkPath);
        }
    }

    /// <summary>
    /// 9
    /// </summary>
    public class BelnevanNine : BelnevanSound
    {
        protected override void InitSound()
        {
            string OkPath = @"WAV\9.wav";
            InitSoundCore(OkPath);
        }
    }
}
