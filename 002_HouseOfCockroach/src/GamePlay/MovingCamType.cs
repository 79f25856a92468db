/*
 * Camera move styles numbered from 1, so the default 0 names neither.
 */
namespace House_Of_Cockroach.GamePlay
{
    public enum MovingCamType : short
    {
        smooth = (short)1,
        linear

    }
}
