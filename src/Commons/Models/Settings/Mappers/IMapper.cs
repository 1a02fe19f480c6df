/*
 * Maps a config of type C to a model of type M.
 */
namespace Commons.Models.Settings.Mappers {
	public interface IMapper<C,M> {
		M Map(C config);
	}
}
