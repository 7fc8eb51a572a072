namespace BELTETRA.Core
{
    /// <summary>
    /// Entry point for runtime assertions: Require checks preconditions, Ensure postconditions.
    /// </summary>
    public static class Check
    {
        public static readonly CheckConditions<PreConditionException> Require = new CheckConditions<PreConditionException>();

        public static readonly CheckConditions<PostConditionException> Ensure = new CheckConditions<PostConditionException>();
    }
}
