public static class PetSkillUtil
{
    /// <summary>
    /// True when the current pet's config lists the skill.
    /// </summary>
    public static bool IsHasSkill(int skillId)
    {
        PetData data;
        return ConfigDataT<PetData>.dataMap.TryGetValue(DataCenter.Instance.PetDataHandle.curPetId, out data)
            && data.skill != null && data.skill.ContainsKey(skillId);
    }
}
