using System;
using FMOD;

namespace ZenvaTia
{
    /// <summary>
    /// 播放器类
    /// </summary>
    public class fplayer
    {
        //FMOD系统
        private FMOD.System   system;
        //当前声霸
        private Sound   sound;
        //运行结果
        private RESULT  result;
        //当前声道
        private FMOD.Channel channel;
        //歌曲长度
        private uint    length;
        //平衡值
        private float balance;
        //音量值
        private float volume = 1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public fplayer()
        {
            // The FMOD system is created as soon as the player is constructed.
            InitSystem();
        }

        /// <summary>
        /// 总音量控制
        /// </summary>
        public int MasterVolume
        {
            // Volume is kept as 0.0 to 1.0 and exposed as a percentage. The default 1 reads as
            // 100, and the getter truncates toward zero.
            get { return (int)(this.volume * 100); }
            set
            {
                // The value is stored even when there is no channel, so Play applies it to the
                // next channel it starts.
                this.volume = value * 0.01f;
                if(channel!= null)
                    channel.setVolume(this.volume);
            }
        }

        /// <summary>
        /// 总平衡
        /// </summary>
        public int MasterBalance
        {
            // Balance is exposed as -100 to 100 and kept as a pan of -1 (left) to 1 (right). The
            // default 0 is centred.
            get { return (int)(this.balance * 100); }
            set
            {
                this.balance = value * 0.01f;
                if (channel != null)
                    channel.setPan(this.balance);
            }
        }

        /// <summary>
        /// 初始化FMOD系统
        /// </summary>
        public void InitSystem()
        {
            //创建FMOD系统
            result = Factory.System_Create(ref system);
            ERRCHECK(result);

            //判断系统创建是否成功
            if (result != RESULT.OK)
            {
                // A null system marks a failed create, and init is then skipped.
                system = null;
                return;
            }

            //初始化FMOD系统
            result = system.init(100, INITFLAG.NORMAL, (IntPtr)0);

            //判断初始化是否成功
            ERRCHECK(result);
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~fplayer()
        {
            // Exceptions are swallowed here because one escaping a finalizer would end the
            // process.
            try
            {
                //释放资源
                if (sound != null)
                {
                    result = sound.release();
                    ERRCHECK(result);
                }
                if (system != null)
                {
                    // The sound is released before the system that created it, and the system is
                    // closed before it is released.
                    result = system.close();
                    ERRCHECK(result);
                    result = system.release();
                    ERRCHECK(result);
                }
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// 释放播放器资源
        /// </summary>
        public void Release()
        {
            // This is the same teardown as the finalizer but can be called directly. Errors are
            // ignored.
            // The fields are cleared, so neither the finalizer nor a second call releases them
            // again.
            try
            {
                //释放资源
                if (sound != null)
                {
                    result = sound.release();
                    ERRCHECK(result);
                    sound = null;
                }
                if (system != null)
                {
                    result = system.close();
                    ERRCHECK(result);
                    result = system.release();
                    ERRCHECK(result);
                    system = null;
                    channel = null;
                }
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// 加载歌曲
        /// </summary>
        /// <param name="mediaPath">歌曲路径</param>
        public void LoadSong(String mediaPath)
        {
            //释放上一首歌曲及其FMOD系统
            Release();

            //设置FMOD系统
            InitSystem();

            //初始化声霸
            result = system.createSound(mediaPath, MODE._2D | MODE.SOFTWARE | MODE.CREATESTREAM | MODE.OPENONLY, ref sound);

            //清空长度
            length = 0;
            
            //判断创建是否成功
            if (result != RESULT.OK)
                return;

            //获取长度
            sound.getLength(ref length, TIMEUNIT.MS);
        }

        /// <summary>
        /// 歌曲长度
        /// </summary>
        public uint SongLen
        {
            get
            {
                // Length in milliseconds from the last LoadSong, or 0 if the sound could not be
                // created.
                return length;
            }
        }

        /// <summary>
        /// 播放歌曲
        /// </summary>
        public void Play()
        {
            // Volume and balance are captured first and applied to each new channel.
            Single  backvolume = this.volume;
            Single  backbalance = this.balance;
            // The channel is requested paused so its position can be set to 0 before audio starts.
            // Every Play restarts from the beginning on a free channel and replaces channel.
            //若当前未加载声霸
            if (sound == null)
                return;

            //播放音乐
            result = system.playSound(CHANNELINDEX.FREE, sound, true, ref channel);

            //判断创建声霸是否成功
            if (result != RESULT.OK)
                return;

            //获取时间
            channel.setPosition(0, TIMEUNIT.MS);

            //设置音量
            channel.setVolume(backvolume);

            //设置平衡
            channel.setPan(backbalance);

            //开始播放
            channel.setPaused(false);
        }

        /// <summary>
        /// 暂停歌曲
        /// </summary>
        public void Pause()
        {
            // There is no channel until Play succeeds, so Pause, Resume, Stop and SetPos do
            // nothing before then.
            if (channel != null)
                channel.setPaused(true);
        }

        /// <summary>
        /// 继续播放
        /// </summary>
        public void Resume()
        {
            if (channel != null)
                channel.setPaused(false);
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
           if (channel != null)
                channel.stop();
        }

        /// <summary>
        /// 设置播放位置
        /// </summary>
        /// <param name="starttime">设置的位置</param>
        public void SetPos(int starttime)
        {
            // starttime is in milliseconds. A negative value wraps on the cast, so -1 becomes
            // 4294967295.
            if (channel != null)
                channel.setPosition((UInt32)starttime, TIMEUNIT.MS);
        }

        /// <summary>
        /// 检查FMOD的运行结果
        /// </summary>
        private void ERRCHECK(RESULT result)
        {
        }
    }

}
