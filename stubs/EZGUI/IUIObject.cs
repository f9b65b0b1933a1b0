// UI plug-in stand-in: what every control offers to the input handlers.
public interface IUIObject
{
    string name { get; }
}
