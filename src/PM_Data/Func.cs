/*
 * Generic delegates that fetch data by key, optionally taking a search type as a second argument.
 */
namespace PM_Data
{
    public delegate Data KeyWorker<Key, Data>(Key KeyNumber);
    public delegate Data KeyWorker<Key, SearchType, Data>(Key KeyNumber, SearchType WorkType);
}
