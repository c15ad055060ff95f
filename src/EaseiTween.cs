/// <summary>
/// Names easing curves as string constants whose values are exactly their field names, so code that
/// takes an ease as a string can use a checked constant instead of a literal. The set covers quad,
/// cubic, quart, quint, sine, expo and circ curves in in, out and in-out forms, plus three back
/// variants, linear, spring, bounce, elastic and punch. Nothing here computes an ease, and a
/// misspelled constant fails to compile where a misspelled literal would not.
/// </summary>
public class EaseiTween {
    public const string easeInQuad = "easeInQuad";
    public const string easeOutQuad = "easeOutQuad";
    public const string easeInOutQuad = "easeInOutQuad";
    public const string easeInCubic = "easeInCubic";
    public const string easeOutCubic = "easeOutCubic";
    public const string easeInOutCubic = "easeInOutCubic";
    public const string easeInQuart = "easeInQuart";
    public const string easeOutQuart = "easeOutQuart";
    public const string easeInOutQuart = "easeInOutQuart";
    public const string easeInQuint = "easeInQuint";
    public const string easeOutQuint = "easeOutQuint";
    public const string easeInOutQuint = "easeInOutQuint";
    public const string easeInSine = "easeInSine";
    public const string easeOutSine = "easeOutSine";
    public const string easeInOutSine = "easeInOutSine";
    public const string easeInExpo = "easeInExpo";
    public const string easeOutExpo = "easeOutExpo";
    public const string easeInCirc = "easeInCirc";
    public const string easeOutCirc = "easeOutCirc";
    public const string easeInOutCirc = "easeInOutCirc";
    public const string easeInOutExpo = "easeInOutExpo";
    public const string linear = "linear";
    public const string spring = "spring";
    public const string bounce = "bounce";
    public const string easeInBack = "easeInBack";
    public const string easeOutBack = "easeOutBack";
    public const string easeInOutBack = "easeInOutBack";
    public const string elastic = "elastic";
    public const string punch = "punch";
}
