/*
 * Binary comparison over two T values, tagged with its OperatorType.
 */
namespace Commons.Models.Settings.Matchers.Operators {
	public interface IRelationalOperator<T> {
		OperatorType Type { get; }
		bool Operate(T value1, T value2);
	}
}
