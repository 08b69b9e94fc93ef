namespace FenvaTra
{
    public abstract partial class EqElement
    {
        public abstract bool IsValid(string equation, int index);

        public virtual int Length { get { return 1; } }
    }
}
