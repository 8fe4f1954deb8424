/*
 * Callback signature the SDK's requests call with their AAResult.
 */
namespace SelviNia
{
	public delegate void DrabeRaDelegate(AAResult result);
}
