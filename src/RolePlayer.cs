/// <summary>
/// Hero roles: DataManger gives Knight and Priest their own stats and any other value the default
/// set.
/// </summary>
public enum RolePlayer
{
	Knight,
	Priest,
	Wizard
}
