/*
 * Presents a fixed array of pooled inputs as a compact list of only the active, unconsumed
 * entries. SetInputs counts them, Get walks the array to find the idx-th such entry, and Consume
 * marks one consumed and lowers the count, so the indexes of later entries shift down by one.
 */
using UnityEngine;

public class TouchArray
{
	BaseInput[] inputs;
    int size;

	public TouchArray()
    {
    }

	public TouchArray(BaseInput[] _inputs)
    {
        SetInputs(_inputs);
    }

    public void SetInputs(BaseInput[] _inputs)
    {
        inputs = _inputs;
        size = 0;
        // Only the first VoInput.MAX_TOUCHES slots are scanned, so the array must be at least that
        // long.
        for (int i = 0; i < VoInput.MAX_TOUCHES; i++)
        {
            if (inputs[i].active && !inputs[i].consumed) size++;
        }
    }

    public int Count() 
    {
        return size;
    }

    public BaseInput Get(int idx)
    {
        VoHelp.Assert(idx < size);

		int count = 0;
        for (int i = 0; i < VoInput.MAX_TOUCHES; i++)
        {
			if (inputs[i].active && !inputs[i].consumed)
            {
				if (count == idx) return inputs[i];
				count++;
			}
        }
        VoHelp.Assert(false, "Get input failed.");
        return null;
    }


	public void Consume(BaseInput input)
	{
		for (int i = 0; i < VoInput.MAX_TOUCHES; i++)
        {
			if (inputs[i] == input)
			{
                if (inputs[i].active && !inputs[i].consumed)
                {
                    inputs[i].consumed = true;
                    size--;
                }
				break;
			}
		}
	}

}
