/*
 * Shared static helpers for the game: they keep references to the UI and main cameras for
 * converting positions between them, global flags for pause and fight state, and sound, music and
 * effect settings read from PlayerPrefs. The rest are stateless formatters for times, grouped
 * numbers and truncated decimals, plus a recursive layer setter. SetUICamera and SetMainCamera
 * must both run before the position conversions do any work, and SetSettings must run before
 * GetSound, GetMusic and GetEffect reflect stored choices.
 */
using System;
using UnityEngine;

/*
 * 游戏功能辅助实现部分
 * 
 */
public class IHelp
{
    /// <summary>
    /// Both stay null until set; the conversions check them before use.
    /// </summary>
    static Camera mUICamera;
    static Camera mMainCamera;
    /// <summary>
    /// Defaults used until SetSettings loads stored values; they match that method's PlayerPrefs
    /// defaults.
    /// </summary>
    static int mSound = 1;
    static int mMusic = 1;
    static int mEffect = 3;
    public const int HIGHEFFECT = 3; // game_effect: 1 low, 2 middle, 3 high
    static bool mGamePause = false;
    static bool mFightOver = false;
    static bool mPlayWinAction = false;

    public static void SetUICamera(Camera uiCamera)
    {
        mUICamera = uiCamera;
    }
    public static Camera GetUICamera()
    {
        return mUICamera;
    }

    public static void SetMainCamera(Camera camera)
    {
        mMainCamera = camera;
    }
    public static Camera GetMainCamera()
    {
        return mMainCamera;
    }

    /// <summary>
    /// Projects a world point to screen space through the main camera, then back to world space
    /// through the UI camera, and zeroes z so the point sits on the UI plane. If either camera is
    /// missing, the input is returned unchanged.
    /// </summary>
    public static Vector3 Pos3Dto2D(Vector3 pos)
    {
        if (null == mMainCamera || null == mUICamera)
        {
            return pos;
        }
        Vector3 v3Out = GetMainCamera().WorldToScreenPoint(pos);
        v3Out = GetUICamera().ScreenToWorldPoint(v3Out);
        v3Out.z = 0;
        return v3Out;
    }
    /// <summary>
    /// Treats pos as viewport coordinates with z of 0, so the world point is taken at zero distance
    /// from the main camera. Without both cameras, it returns pos widened to a Vector3 with z of 0.
    /// </summary>
    public static Vector3 Pos2Dto3D(Vector2 pos)
    {
        if (null == mMainCamera || null == mUICamera)
        {
            return pos;
        }
        Vector3 v3in = new Vector3(pos.x, pos.y);
        Vector3 v3Out = GetMainCamera().ViewportToWorldPoint(new Vector3(v3in.x, v3in.y, v3in.z));
        return v3Out;
    }

    /// <summary>
    /// Formats seconds as minutes:seconds, padding each part below 10 with a zero. For example, 125
    /// gives 2 minutes and 5 seconds, so "02:05". Minutes are not capped, so 6000 gives "100:00".
    /// </summary>
    public static string GetTimeFormal(int time)
    {
        int minutes = 0;
        int seconds = 0;
        string timeStr = string.Empty;

        minutes = time / 60;
        seconds = time % 60;

        if (minutes < 10)
        {
            timeStr += "0" + minutes + ":";
        }
        else
        {
            timeStr += minutes + ":";
        }

        if (seconds < 10)
        {
            timeStr += "0" + seconds;
        }
        else
        {
            timeStr += "" + seconds;
        }

        return timeStr;
    }

    /// <summary>
    /// Walks the digits from right to left, prefixing a comma after every third digit unless that
    /// digit is the leftmost one. For example, 1234567 gives "1,234,567" and 123 gives "123".
    /// </summary>
    public static string GetNumFormat(int num)
    {
        string SourceStr = num.ToString();
        char[] s = SourceStr.ToCharArray();

        string Str1 = string.Empty;

        for (int i = s.Length - 1; i > -1; i--)
        {
            Str1 = s[i] + Str1;

            int ToltalNum = s.Length - i;

            if (ToltalNum % 3 == 0 && (ToltalNum != s.Length))
            {
                Str1 = "," + Str1;
            }
        }
        return Str1;
    }

    /// <summary>
    /// Truncates rather than rounds: it keeps at most dot digits after the point and never pads a
    /// shorter fraction. For example, 3.14159 with dot 2 gives "3.14", and 2.5 with dot 3 gives
    /// "2.5". A value whose text has no point, such as 7 with dot 2, gets dot zeros, giving "7.00".
    /// </summary>
    public static string GetFloatDot(float p, int dot)
    {
        string prise = p.ToString();
        string sprise = string.Empty;
        if (prise.Contains("."))
        {
            string[] m_temp = prise.Split(new char[] { '.' });
            sprise = m_temp[0];
            sprise += ".";
            int count = dot;
            char[] m_longd_temp = m_temp[1].ToCharArray();
            for (int j = 0; j < count; j++)
            {
                if (m_longd_temp.Length > j)
                {
                    sprise += m_longd_temp[j];
                }
            }
        }
        else
        {
            sprise = prise;
            sprise += ".";
            for (int j = 0; j < dot; j++)
            {
                sprise += "0";
            }
        }
        return sprise;
    }

    /// <summary>
    /// Depth-first over the whole hierarchy, so every descendant of t ends up on the given layer,
    /// not just its direct children.
    /// </summary>
    public static void SetLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        int count = t.childCount;
        for (int i = 0; i < count; i++)
        {
            t.GetChild(i).gameObject.layer = layer;
            SetLayer(t.GetChild(i), layer);
        }
    }

    public static bool GetGamePause()
    {
        return mGamePause;
    }

    public static void SetGamePause(bool b)
    {
        mGamePause = b;
    }

    public static bool GetFightOver()
    {
        return mFightOver;
    }
    public static void SetFightOver(bool b)
    {
        mFightOver = b;
    }

    public static bool GetPlayWinAction()
    {
        return mPlayWinAction;
    }
    public static void SetPlayWinAction(bool b)
    {
        mPlayWinAction = b;
    }

    /// <summary>
    /// Loads the three stored settings, defaulting to 1, 1 and 3, and applies sound and music at
    /// once; the effect level is only stored, for GetEffect.
    /// </summary>
    public static void SetSettings()
    {
        mSound = PlayerPrefs.GetInt("game_sound", 1);
        mMusic = PlayerPrefs.GetInt("game_music", 1);
        mEffect = PlayerPrefs.GetInt("game_effect", 3);

        // A sound value of 0 mutes NGUI sounds globally; any other value unmutes them.
        if(mSound == 0)
        {
            NGUITools.MUTE = true;
        }
        else
        {
            NGUITools.MUTE =false;
        }

        // A music value of 0 pauses the scene background sound manager; any other value resumes
        // it.
        if(mMusic == 0)
        {
            SceneBGSoundManager.Instance.Pause();
        }
        else
        {
            SceneBGSoundManager.Instance.Resume();
        }
    }

    /// <summary>
    /// Splits seconds into hours, minutes and seconds, each padded to two digits when below 10. For
    /// example, 3725 gives 1 hour, 2 minutes and 5 seconds, so "01:02:05".
    /// </summary>
    public static string GetRankTime(int time)
    {
        int hours = 0;
        int minutes = 0;
        int seconds = 0;
        string timeStr = string.Empty;

        hours = time / 3600;
        minutes = (time - hours * 3600) / 60;
        seconds = time - (hours * 3600 + minutes * 60);
        if (hours < 10)
        {
            timeStr += "0" + hours + ":";
        }
        else
        {
            timeStr += hours + ":";
        }
        if (minutes < 10)
        {
            timeStr += "0" + minutes + ":";
        }
        else
        {
            timeStr += minutes + ":";
        }

        if (seconds < 10)
        {
            timeStr += "0" + seconds;
        }
        else
        {
            timeStr += "" + seconds;
        }

        return timeStr;
    }

    public static int GetSound()
    {
        return mSound;
    }
    public static int GetMusic()
    {
        return mMusic;
    }
    public static int GetEffect()
    {
        return mEffect;
    }
}
