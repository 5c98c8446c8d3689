/*
 * Lists the roles a drawing layer can play, such as shapes, holes, openings, columns, points and
 * nodes.
 */
namespace ValidationCodes
{
	public enum LayerRole : int
	{
		LayerWithShapes = 0,
		LayerWithHolesInShape = 1,
		LayerWithOpenings = 2,
		LayerWithCircleColumns = 3,
		LayerWithPoint = 4,
		LayerWithNodes = 5,
		Code6 = 6,
		Code7 = 7,
	}
}
