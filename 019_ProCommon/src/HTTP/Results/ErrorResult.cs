/*
 * A request result that can hold the exception behind a failure; the parameterless constructor
 * leaves that field null.
 */
namespace Pro.Common.HTTP.Results
{
    public record ErrorResult : IRequestResult
    {
        private Exception Exception;

        public ErrorResult()
        {
        }

        public ErrorResult(Exception e)
        {
            Exception = e;
        }
    }
}
