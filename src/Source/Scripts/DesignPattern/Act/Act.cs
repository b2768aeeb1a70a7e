/// <summary>
/// Base timed action. SetDely stores a delay, and BeginPlay then schedules Play after that delay
/// through a vp_Timer handle, recreating the handle if Stop or Release cleared it. Finish calls the
/// finish callback at most once per run, because only Play clears the flag. Stop cancels a pending
/// start and drops the handle. Release runs only once until Play runs again; it clears the
/// callback, cancels the timer and zeroes the delay. Subclasses override these methods and call
/// base.
/// </summary>
public class Act
{
    public delegate void OnFinishCallBack(Act act);

    private OnFinishCallBack m_finishCallBack;
    private vp_Timer.Handle m_timer = new vp_Timer.Handle();
    private float m_delayTime;
    private bool m_finish;
    private bool m_release;

    /// <summary>
    ///  开始播放
    /// </summary>
    public void BeginPlay()
    {
        if (m_timer == null)
        {
            m_timer = new vp_Timer.Handle();
        }
        vp_Timer.In(m_delayTime, Play, m_timer);
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    public virtual void Play()
    {
        m_finish = false;
        m_release = false;
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public virtual void Stop()
    {
        if (m_timer != null && m_timer.Active)
        {
            m_timer.Cancel();
            m_timer = null;
        }
    }

    /// <summary>
    /// 播放完成
    /// </summary>
    public virtual void Finish()
    {
        if (m_finish)
        {
            return;
        }
        m_finish = true;
        if (m_finishCallBack != null)
        {
            m_finishCallBack(this);
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    public virtual void Release()
    {
        if (m_release)
        {
            return;
        }
        m_release = true;
        m_finishCallBack = null;
        if (m_timer != null)
        {
            m_timer.Cancel();
        }
        m_timer = null;
        m_delayTime = 0;
    }

    /// <summary>
    /// 设置播放完成回调
    /// </summary>
    public void SetFinishCallBack(OnFinishCallBack callBack)
    {
        m_finishCallBack = callBack;
    }

    /// <summary>
    /// 设置延迟播放时间
    /// </summary>
    public void SetDely(float delyTime)
    {
        m_delayTime = delyTime;
    }
}
