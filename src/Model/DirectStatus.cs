namespace TordeDor.Model
{
    /// <summary>
    /// A gráf irányítottsága, a GraphTable.Directind értékei szerint.
    /// </summary>
    public enum DirectStatus
    {
        Undirected = 0, // irányítatlan
        Directed = 1 // irányított
    }
}
