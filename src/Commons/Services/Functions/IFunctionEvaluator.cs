/*
 * Two evaluators. One computes a double from a function under an operation context; the other
 * resolves a named variable to a double or null.
 */
using Commons.Models.Functions;
using Commons.Models.OperationsContext;
namespace Commons.Services.Functions
{
    public interface IFunctionEvaluator
    {
        double Eval(IFunction<double, double> function, IOperationContext context);
    }

    public interface IVariableEvaluator
    {
        double? Eval(string variable, IOperationContext context);
    }
}
