namespace MelraVex.Devices
{
    /// <summary>
    /// Токовый стимулятор
    /// </summary>
    public interface ICurrentStimulator : IStimulator
    {
    }
}
