/// <summary>
/// Five skill identifiers; Skill_1 has value 0, Skill_5 value 4.
/// </summary>
public enum SkillID {
    Skill_1,
    Skill_2,
    Skill_3,
    Skill_4,
    Skill_5
}
