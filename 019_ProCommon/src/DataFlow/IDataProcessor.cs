/*
 * Consumes one item of data of type TData.
 */
namespace Pro.Common.DataFlow;

public interface IDataProcessor<TData>
{
    void Process(TData data);
}
