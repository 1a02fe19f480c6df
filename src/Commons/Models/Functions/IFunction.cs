/*
 * Function from T to R that names its variable in Var.
 */
namespace Commons.Models.Functions {
	public interface IFunction<T, R> {
		string Var { get; }

		R Eval(T x);
	}
}
