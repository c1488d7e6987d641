/// <summary>
/// Per-type variant counts that bound AnimationResolver's random clip choices.
/// </summary>
public class NumberOfAnimationType{
	
	public int noOfIdle = 0;
	
	public int noOfLHand = 0;
	
	public int noOfRHand = 0;
	
	public int noOfHead = 0;
	
	public int noOfLFoot = 0;
	
	public int noOfRFoot = 0;
	
	public int noOfTummy = 0;
	
}
