// Stand-in for the ad library's MovieState, the states a reward movie reports (the ad library is not here).
namespace AdExtension
{
    public enum MovieState { FINISH, CLOSE }
}
