/// <summary>
/// Holds a notice list decoded from a server byte buffer. DecodeServerMsg first resets everything
/// through Init, then reads a result byte and an entry-count byte. For each entry it reads a flag
/// byte and two length-prefixed strings, appending them to the title and message lists so the two
/// lists stay index-aligned. Callers read the results through read-only properties.
/// </summary>
public class CNotice
{
    int _result;
    bool _bNew;
    int _count;

    System.Collections.ArrayList _msgTitle;
    System.Collections.ArrayList _msg;

    public CNotice()
    {
        _result = 0;
        _bNew = false;
        _count = 0;

        _msgTitle = new System.Collections.ArrayList();
        _msg = new System.Collections.ArrayList();
    }

    public int result
    {
        get { return _result; }
    }

    public bool bNew
    {
        get { return _bNew; }
    }

    public int count
    {
        get { return _count; }
    }

    public System.Collections.ArrayList msgTitle
    {
        get { return _msgTitle; }
    }

    public System.Collections.ArrayList msg
    {
        get { return _msg; }
    }

    public void Init()
    {
        _result = 0;
        _bNew = false;
        _count = 0;

        _msgTitle.Clear();
        _msg.Clear();
    }




    public void DecodeServerMsg(byte[] buff)
    {
        int offset = 0;
        int size = 0;

        Init();


        _result = buff[offset];
        offset += 1;


        _count = buff[offset];
        offset += 1;

        for (int i = 0; i < _count; i++)
        {
            // Any entry whose flag byte is 1 sets the new flag, and nothing clears it within one
            // decode; flags 0 then 1 still give true.
            if (buff[offset] == 1)
                _bNew = true;
            offset += 1;

            // Each string is a 2-byte length followed by that many bytes, and the offset moves
            // past both before the next field is read.
            size = CNetUtil.BytesToUInt16(buff, offset);
            offset += 2;
            _msgTitle.Add(CNetUtil.BytesToString(buff, offset, size));
            offset += size;

            size = CNetUtil.BytesToUInt16(buff, offset);
            offset += 2;
            _msg.Add(CNetUtil.BytesToString(buff, offset, size));
            offset += size;
        }

    }

}
