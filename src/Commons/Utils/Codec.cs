/*
 * Two-way conversion between a decoded type D and an encoded type E.
 */
namespace Commons.Utils
{
	public interface Codec<E, D>
	{
		E Encode(D obj);

		D Decode(E encodedObj);
	}
}
