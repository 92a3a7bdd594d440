// CGameScore.cs imports this namespace; none of the names it uses live here, so it only has to
// exist.
namespace Common
{
	internal static class CommonNamespace
	{
	}
}
