/// <summary>
/// Ingredients to bring down in INGREDIENT levels; the values are those of the level files.
/// </summary>
public enum Ingredients
{
	None,
	Ingredient1,
	Ingredient2
}
