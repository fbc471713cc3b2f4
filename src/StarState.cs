/// <summary>
/// Which of a level's three stars a StarTrigger is; StarTrigger compares these names as strings.
/// </summary>
public enum StarState
{
    StarOne,
    StarTwo,
    StarThree
}
