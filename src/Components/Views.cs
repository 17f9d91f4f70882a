namespace SpaceBuilder.Components
{
    /// <summary>Counts the views of objects: one row for each view, dated.</summary>
    public static class Views
    {
        public static void AddWebCount(ViewObject viewObject, int objectID)
        {
            DataProvider.Execute("INSERT INTO Views (ViewObject, ObjectID, ViewDate) VALUES (@p0, @p1, datetime('now', 'localtime'))", (int)viewObject, objectID);
        }
    }
}
