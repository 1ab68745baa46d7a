/*
 * Declares the status values and the contract for server answers that fill themselves from a JSON
 * string.
 */
namespace Cardio.Model
{
    public enum AnswerStatus
    {
        Ok = 0,
        NotOk = 1
    }

    public interface IServerAnswer
    {
        AnswerStatus Status { get; set; }
        string Comment { get; set; }
        void Fill(string jsonString);
    }
}
