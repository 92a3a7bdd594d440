/*
 * Converts numbers and strings to and from big-endian byte arrays, using UnityEngine only as an
 * import. Each writer takes BitConverter's bytes, which are in host order, and reverses them on
 * little-endian hosts so the most significant byte comes first. Each reader copies a slice
 * starting at idx into a fresh buffer, reverses it the same way, then decodes it. All members are
 * static and share no state.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

public sealed class CNetUtil  
{
    public CNetUtil(){}

    /// <summary>
    /// Reverses the caller's own array in place and returns that same reference. On a little-endian
    /// host {1,2,3} becomes {3,2,1}, and calling it again restores the order.
    /// </summary>
    public static byte[] BytesToBytes(byte[] buff){
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff);
        }
        return buff;
    }

    /// <summary>
    /// Strings are not reversed, so UTF-8 bytes stay in reading order. BytesToString reads them
    /// back the same way.
    /// </summary>
    public static byte[] StringToBytes(string str){
        return System.Text.Encoding.UTF8.GetBytes(str);
    }
    public static byte[] UInt16ToBytes(UInt16 num){
        byte[] buff = BitConverter.GetBytes(num);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff);
        }
        return buff;  
    }
    public static byte[] Int16ToBytes(Int16 num){
        byte[] buff = BitConverter.GetBytes(num);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff);
        }
        return buff;  
    }

    /// <summary>
    /// Example: 0x01020304 yields {0x01,0x02,0x03,0x04} on either kind of host.
    /// </summary>
    public static byte[] UInt32ToBytes(UInt32 num){
        byte[] buff = BitConverter.GetBytes(num);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff);
        }
        return buff;  
    }
        
    public static byte[] Int32ToBytes(Int32 num){
        byte[] buff = BitConverter.GetBytes(num);
        if (BitConverter.IsLittleEndian){
           Array.Reverse(buff);
        }
        return buff;  
    }
    public static byte[] UInt64ToBytes(UInt64 num){
        byte[] buff = BitConverter.GetBytes(num);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff);
        }
        return buff;  
    }
    /// <summary>
    /// The four IEEE 754 bytes come out with the sign and exponent byte first.
    /// </summary>
    public static byte[] FloatToBytes(float num){
        byte[] buff = BitConverter.GetBytes(num);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff);
        }
        return buff;  
    }
        
    public static byte[] Int64ToBytes(Int64 num){
        byte[] buff = BitConverter.GetBytes(num);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff);
        }
        return buff;  
    }
    //big
    public static char BytesToChar(byte[] buff,int idx){
        // Reversing a one-element array has no effect. The byte is cast straight to char, so the
        // result is always in the range 0 to 255, with no UTF-8 decoding.
        byte[] buff1 = new byte[1];
        Array.Copy(buff,idx,buff1,0,1);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff1);
        }
        char num = (char)buff1[0];
        return num;
    }
        
    public static Int16 BytesToInt16(byte[] buff,int idx){
        // Array.Copy throws if idx+2 runs past the end of buff. Example: {0x12,0x34} at idx 0
        // yields 0x1234.
        byte[] buff1 = new byte[2];
        Array.Copy(buff,idx,buff1,0,2);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff1);
        }
        Int16 num = BitConverter.ToInt16(buff1,0);
        return num;
    }
    //big
    public static UInt16 BytesToUInt16(byte[] buff,int idx){
        byte[] buff1 = new byte[2];
        Array.Copy(buff,idx,buff1,0,2);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(buff1);
        }
        UInt16 num = BitConverter.ToUInt16(buff1, 0);
        return num;
    }
    //big
    public static Int32 BytesToInt32(byte[] buff,int idx){
        // Example: {0xFF,0xFF,0xFF,0xFE} yields -2, because the first byte holds the sign.
        byte[] buff1 = new byte[4];
        Array.Copy(buff,idx,buff1,0,4);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(buff1);
        }
        Int32 num = BitConverter.ToInt32(buff1,0);
        return num;
    }
        //big
    public static UInt32 BytesToUInt32(byte[] buff,int idx){
        byte[] buff1 = new byte[4];
        Array.Copy(buff,idx,buff1,0,4);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff1);
        }
        UInt32 num = BitConverter.ToUInt32(buff1,0);
        return num;
    }
        //big
    public static UInt64 BytesToUInt64(byte[] buff,int idx){
        byte[] buff1 = new byte[8];
        Array.Copy(buff,idx,buff1,0,8);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff1);
        }
        UInt64 num = BitConverter.ToUInt64(buff1,0);
        return num;
    }
        //big
    public static Int64 BytesToInt64(byte[] buff,int idx){
        byte[] buff1 = new byte[8];
        Array.Copy(buff,idx,buff1,0,8);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff1);
        }
        Int64 num = BitConverter.ToInt64(buff1,0);
        return num;
    }
        //big
    public static byte[] BytesToBytes(byte[] buff,int idx,int len){
        // The whole len-byte slice is reversed as one field, which reads a single big-endian
        // value. Unlike the one-argument overload, the source array is left unchanged.
        byte[] buff1 = new byte[len];
        Array.Copy(buff,idx,buff1,0,len);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff1);
        }
        return buff1;
    }
        //big
    public static string BytesToString(byte[] buff,int idx,int len){
        // There is no reversal here, matching StringToBytes. A len of 0 returns an empty string.
        byte[] buff1 = new byte[len];
        Array.Copy(buff,idx,buff1,0,len);
        return System.Text.Encoding.UTF8.GetString(buff1,0,len);;
    }
    //little
    public static string BytesToStringEndian(byte[] buff,int idx,int len){
        // The entire slice is reversed before decoding on little-endian hosts. For example, the
        // bytes of "abc" decode as "cba".
        byte[] buff1 = new byte[len];
        Array.Copy(buff,idx,buff1,0,len);
        if (BitConverter.IsLittleEndian){
            Array.Reverse(buff1);
        }
        return System.Text.Encoding.UTF8.GetString(buff1,0,len);
    }
}
