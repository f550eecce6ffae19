/*
 * Declares a generic delegate that turns a raw byte array into a typed value.
 */
namespace PM_Data
{
	public delegate Data	DataWorker<Data>(byte[] DataArray);
}
