/*
 * Collects disposables and disposes them in the order added, then empties the list so a later
 * Dispose does not dispose them again.
 */
namespace Widgets.Core.Utils;

public class CompositeDisposable : IDisposable
{
    private readonly List<IDisposable> _disposables = new();

    public void Add(IDisposable disposable)
    {
        _disposables.Add(disposable);
    }

    public void Dispose()
    {
        foreach (var disposable in _disposables)
        {
            disposable.Dispose();
        }

        _disposables.Clear();
    }
}
