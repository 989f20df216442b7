/// <summary>
/// Skill activation choices: Normal (0), Ad (1), or Any (2).
/// </summary>
public enum SkillActivationMethod {
    Normal,
    Ad,
    Any
}
