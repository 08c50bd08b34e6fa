/*
 * Outcome of a file read or write; 0 means no error.
 */
namespace BenefitsSummary.BusinessLogic
{
    public enum BusinessEntityStatus
    {
        NO_ERROR = 0,
        FILE_WRITE_FAILED,
        FILE_READ_FAILED
    }
}
