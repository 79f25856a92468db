/*
 * Two camera modes; FreeFly is the default value 0.
 */
namespace House_Of_Cockroach.Cam
{
    public enum CameraMode
    {
        FreeFly,
        Fixing
    }
}
