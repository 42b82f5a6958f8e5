/*
 * Formats a model may ask its input to be saved as; None is zero.
 */
namespace VALDEZO.Batch.Enums
{
    public enum ESaveInputAsType
    {
        None = 0,
        valdezo,
        csv
    }
}
