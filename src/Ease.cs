/// <summary>
/// Easing equations: a value going from start to start + change over duration.
/// </summary>
public static class Ease {

    public static float ChangeFloat(EaseType type, float time, float start, float change, float duration) {
        time /= duration;
        switch (type) {
            case EaseType.QuadIn:
                return change * time * time + start;
            case EaseType.QuadOut:
                return -change * time * (time - 2) + start;
            case EaseType.QuadInOut:
                time *= 2;
                if (time < 1) {
                    return change / 2 * time * time + start;
                }
                time--;
                return -change / 2 * (time * (time - 2) - 1) + start;
            default:
                return change * time + start;
        }
    }
}
