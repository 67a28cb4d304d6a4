// Stands in for SA.Common.Models.Result of the Android plug-in: the outcome of a plug-in request.
namespace SA.Common.Models
{
    public class Result
    {
        public Result(bool succeeded)
        {
            IsSucceeded = succeeded;
        }

        public bool IsSucceeded { get; private set; }
        public bool IsFailed { get { return !IsSucceeded; } }
    }
}
