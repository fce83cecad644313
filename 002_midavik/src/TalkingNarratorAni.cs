/// <summary>
/// The sprite frames of the talking narrator: idle, talking and blinking, for the male (M_) and
/// the female (F_) narrator.
/// </summary>
public static class TalkingNarratorAni
{
    public static readonly string[] M_IDLE = { "narrator_m_idle_01", "narrator_m_idle_02" };
    public static readonly string[] M_TALK = { "narrator_m_talk_01", "narrator_m_talk_02", "narrator_m_talk_03", "narrator_m_talk_04" };
    public static readonly string[] M_BLINK = { "narrator_m_blink_01", "narrator_m_blink_02" };

    public static readonly string[] F_IDLE = { "narrator_f_idle_01", "narrator_f_idle_02" };
    public static readonly string[] F_TALK = { "narrator_f_talk_01", "narrator_f_talk_02", "narrator_f_talk_03", "narrator_f_talk_04" };
    public static readonly string[] F_BLINK = { "narrator_f_blink_01", "narrator_f_blink_02" };
}
