/*
 * Integrator choices by name, numbered implicitly from zero, with AUTO as 0.
 */
namespace Simcore
{
	public enum IntegratorMethod
	{
		AUTO,
		FORWARD_EULER,
		CVODE_BDF,
		RADAU5,
		LSODE_BDF,
		LSODE_ADAMS,
		LSODA,
		DASPK,
		IDA,
		DOPRI5,
		DOPRI853,
		CVODE_ADAMS,
		TRAP_INLINED,
		EULER_INLINED
	}
}
