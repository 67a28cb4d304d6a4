/*
 * Contract with separate mouse and touch input update methods, both parameterless.
 */
namespace MagneticPuzzle{
public interface IInputDelegate
{
	void UpdateMouseInput();
	void UpdateTouchInput();
	}
}
