/*
 * Enumerates five course item kinds, from the root down to a cell.
 */
namespace Selvivik.TellMeMore.DataAccess.NavigationModes {
    internal enum CourseItemType  {
        RootOfCourseItems, 
        SequenceCollection,
        Sequence,
        CellCollection,
        Cell
    }
}
