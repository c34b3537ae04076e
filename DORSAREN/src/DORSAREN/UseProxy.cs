/*
 * Three proxy choices: none, the default proxy, or the UseProxy option.
 */
namespace DORSAREN
{
	public enum UseProxy
	{ NotProxy, UseDefaultProxy, UseProxy }
}
