/// <summary>
/// Underlying values rise 1, 3, 5, 10; code that treats them as numbers depends on these values.
/// </summary>
public enum Cost : int
{
	//Store Item costs
	None = 0,
	Low = 1,
	Medium = 3,
	High = 5,
	Expensive = 10,
};
