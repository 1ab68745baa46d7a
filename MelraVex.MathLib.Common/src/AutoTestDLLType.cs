/*
 * Defines eight named values for classifying a library under automated test.
 */
namespace MelraVex.MathLib.Common
{
	public enum AutoTestDLLType
	{
		MathLib,
		NeuroAudio,
		NeuronSpectrum,
		NeuroMEP,
		PolySpectrum,
		Unknown,
		Native,
		_FunctionalTestLIb
	}

}
