/*
 * Result codes where OK is zero and every failure is a distinct negative value.
 */
namespace Simcore
{
	public enum ReturnCode
	{
		OK = 0,
		ERROR = -1,
		OUT_OF_MEMORY = -2,
		WORKSPACE_NOT_FOUND = -3,
		CLASS_NOT_FOUND = -4,
		INSTANTIATION_FAILED = -5,
		ONLY_JIT_COMPILATION_ALLOWED = -6,
		MODELGUIDS_NOT_IDENTICAL = -7
	}
}
