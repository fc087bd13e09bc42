using System;

/// <summary>
/// An int kept masked in memory: only the value XOR a random mask is stored.
/// </summary>
[Serializable]
public class SecureInt
{
    private int Masked;
    private int Mask;

    public SecureInt(int Value)
    {
        Mask = new System.Random().Next(1, int.MaxValue);
        Masked = Value ^ Mask;
    }

    public int GetValue()
    {
        return Masked ^ Mask;
    }

    public static SecureInt operator +(SecureInt A, SecureInt B)
    {
        return new SecureInt(A.GetValue() + B.GetValue());
    }
}
