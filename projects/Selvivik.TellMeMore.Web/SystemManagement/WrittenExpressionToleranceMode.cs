namespace Selvivik.TellMeMore.Web.SystemManagement
{
    /// <summary>
    /// Written-expression tolerance of the pupil options (t_pupil_options.written_expression_tolerance).
    /// BoPupil accepts only 0 and 1; a non-zero value lets typing slips pass (beginner).
    /// </summary>
    public enum WrittenExpressionToleranceMode
    {
        Expert = 0,
        Beginner = 1
    }
}
