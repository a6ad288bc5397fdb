public enum EaseType {
    Linear,
    QuadIn,
    QuadOut,
    QuadInOut
}
