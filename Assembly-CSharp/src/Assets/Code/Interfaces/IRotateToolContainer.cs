/*
 * Declares one call that receives a rotation as a float.
 */
namespace Assets.Code.Interfaces
{
	public interface IRotateToolContainer
	{
		void UpdateRotation(float rotation);
	}
}
