/*
 * Passes every value, the constructor's included, through the validator before storing it, so
 * Changed fires only when the validated result differs.
 */
namespace Widgets.Core;

public class ValidatableBindableValue<T> : BindableValue<T>
{
    private readonly Func<T, T> _validator;

    public ValidatableBindableValue(Func<T, T> validator, T value)
        : base(validator(value))
    {
        _validator = validator;
    }

    public override T Value
    {
        get => base.Value;
        set => base.Value = _validator(value);
    }
}
