/*
 * Declares two parameterless calls, one per orientation, for platform implementations.
 */
namespace Dominoes_Scoring.Interfaces
{
    public interface IOrientationHandler
    {
        void ForceLandscape();
        void ForcePortrait();
    }
}
