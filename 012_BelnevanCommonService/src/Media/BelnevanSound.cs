/*
 * Wraps a reminder sound so that playback does not throw. A subclass's InitSound runs lazily on
 * the first Play or PlaySync and registers .wav files through InitSoundCore, which copies each
 * file into a memory stream cached under the name it was given. Playback hands the stream for the
 * last registered name to a new SoundPlayer. If there is no such stream, or playing fails, the
 * system Asterisk sound plays instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Media;

namespace Belnevan.CommonService.Media
{
    /// <summary>
    /// 此类提供提醒声音封装、异常避让处理。用指定的音频源(如：文件)加载、初始化并播放一个声音。
    /// 您也可播放 .wav 文件。<code>InitSound()</code> 初始化声音源数据，仅第一次播放时执行，以后再播放不再执行。
    /// 若播放时出现异常，则播放操作系统的特定声音(<see cref="SystemSounds.Asterisk"/>)，
    /// 保证播放时不会出现异常弹话框。
    /// 若<code>InitSound()</code>方法中没有指定要播放的文件(<see cref="InitSoundCore(string)"/>)，则播放默认声音。
    /// 若您需要播放多个声音，请在实现<code>InitSound()</code>方法中调用<see cref="InitSoundCore(string)"/>，
    /// 直到 <code>IsInitialized=false</code>。
    /// </summary>
    public abstract class BelnevanSound
    {
        private string fFileName;
        /// <summary>
        /// Cached audio is keyed by the name exactly as passed to InitSoundCore, not by the
        /// resolved path, and entries stay until IsInitialized is set to false.
        /// </summary>
        private IDictionary<string, Stream> fSoundStreams
            = new Dictionary<string, Stream>();
        private bool fIsInit = false;
        /// <summary>
        /// 文件名
        /// </summary>
        protected string FileName
        {
            get { return fFileName; }
            private set { fFileName = value; }
        }
        /// <summary>
        /// 声音初始化，每次第一次播放时初始化一次 <see cref="BelnevanSound"/> 对象。
        /// </summary>
        protected abstract void InitSound();
        /// <summary>
        /// 初始化声音（应用程序的目录相对路径或硬盘绝对路径）。
        /// <note>播放传入的文件名；如果文件名无法找到，则播放默认声音。</note>
        /// </summary>
        /// <param name="fileName"></param>
        protected void InitSoundCore(string fileName)
        {// 初始化声音（应用程序的目录相对路径或硬盘绝对路径）。
            // FileName is updated even when the file is missing or already cached, so playback
            // targets the last name registered; a name with no cached stream falls back to
            // Asterisk.
            FileName = fileName;
            if (!fSoundStreams.ContainsKey(fileName))
            {
                // A relative name such as Sounds\ding.wav is resolved against the application base
                // directory, while the cache key stays Sounds\ding.wav.
                if (!Path.IsPathRooted(fileName))
                    fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                        fileName);

                if (File.Exists(fileName))
                {
                    using (FileStream f = File.Open(fileName,
                         FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The whole file is copied so the FileStream can be closed at once; after
                        // CopyTo the memory stream's position is at its end, which is why playback
                        // rewinds it.
                        MemoryStream mem = new MemoryStream();
                        f.CopyTo(mem);

                        fSoundStreams.Add(FileName, mem);
                    }
                }
            }
        }
        /// <summary>
        /// 单线程串行播放声音，直到音频文件播放完。<br/>
        /// 此操作加载已复制到通过调用 Load 方法建立的 SoundPlayer 播放缓冲区的 .wav 文件。
        /// 无法播放压缩 .wav 文件。
        /// </summary>
        public void PlaySync()
        {
            FileSoundPlayer(true);
        }
        /// <summary>
        /// 多线程并行播放声音。<br/>
        /// 此操作加载已复制到通过调用 Load 方法建立的 SoundPlayer 播放缓冲区的 .wav 文件。
        /// 无法播放压缩 .wav 文件。
        /// </summary>
        public void Play()
        {
            FileSoundPlayer(false);
        }
        private void FileSoundPlayer(bool isSync)
        {
            // The flag is set before InitSound is called, so InitSound runs only once until
            // IsInitialized is reset.
            if (!fIsInit)
            {
                fIsInit = true;
                InitSound();
            }

            Stream fStream;
            if (FileName == null || !fSoundStreams.TryGetValue(FileName, out fStream))
            {
                SystemSounds.Asterisk.Play();
                return;
            }

            // 使用不同的播放器来处理并行播放
            SoundPlayer player = new SoundPlayer();
            try//防止有的时候，文件被其它的进程占用
            {//防止有的时候，文件被其它的进程占用

                //处理播放完声音后，继续播放
                fStream.Position = 0;
                player.Stream = null;
                // Each play rewinds the shared cached stream to 0 first, so repeated plays of the
                // same sound start from the beginning.
                player.Stream= fStream;
                if (isSync)
                    player.PlaySync();// 串行
                else
                    player.Play();
            }
            catch
            {
                //播放声音文件失败
                //若文件无法访问，或找不到声音文件，或声音文件不符合播放条件
                //在此示例中，播放默认声音
                SystemSounds.Asterisk.Play();
            }
            finally
            {
                player.Dispose();
                player = null;
            }
        }
        /// <summary>
        /// 获取或设置所有声音是否初始化，若设置为 <code>false</code>，所有声音重新初始化一次。
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return fIsInit;
            }
            set
            {
                fIsInit = value;
                if (!fIsInit)
                {
                    // Clearing drops every cached stream, so the next Play or PlaySync calls
                    // InitSound again and rereads the files from disk.
                    fSoundStreams.Clear();
                }
            }
        }
    }

}
