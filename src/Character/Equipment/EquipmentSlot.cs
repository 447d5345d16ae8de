namespace EvneTec.ForgingFighters.Character.Equipment
{
	/// <summary>
	/// A skeleton slot that an equipment sprite is drawn into.
	/// </summary>
	public enum EquipmentSlot
	{
		HeadgearUpper,
		HeadgearLower,
		HeadgearEar,
		UniformRightArm,
		UniformRightForearm,
		UniformLeftArm,
		UniformLeftForearm,
		UniformRightLeg,
		UniformRightShin,
		UniformLeftLeg,
		UniformLeftShin,
		UniformTorso,
		UniformPelvis,
		GloveRight,
		GloveLeft,
		BootRight,
		BootLeft
	}
}
