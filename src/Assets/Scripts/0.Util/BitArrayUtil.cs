/*
 * Packs bits and unsigned integer fields into a byte array: positions count bits across the array,
 * eight per byte, and integers are stored with their most significant bit at the lowest position.
 */
using System;

public static class BitArrayUtil {

	private static readonly byte[] theBitTableP = new byte[]{ 0x01, 0x02, 0x04,        0x08,        0x10,        0x20,        0x40,        0x80        };
	private static readonly byte[] theBitTableN = new byte[]{ 0xFE, 0xFD, 0xFB,        0xF7,        0xEF,        0xDF,        0xBF,        0x7F        };
	
	public static void SetBit(byte[] theByteArrey, int thePosition, bool theValue){
		
		// Position 10 maps to byte 1 at bit index 2; a byte index past the array end throws.
		int theArrayIndex = thePosition / 8;
		int theBitIndex   = thePosition % 8;
		
		if(theArrayIndex < theByteArrey.Length){
			if(theValue) 	theByteArrey[theArrayIndex] |=  theBitTableP[theBitIndex];
			else					theByteArrey[theArrayIndex] &=  theBitTableN[theBitIndex];
		}else{
			throw new IndexOutOfRangeException ("Set position out of range.");
		}
	}
	
	public static bool GetBit(byte[] theByteArrey, int thePosition){
		
		bool theValue = false;
		int theArrayIndex = thePosition / 8;
		int theBitIndex   = thePosition % 8;
		
		if(theArrayIndex < theByteArrey.Length){
			theValue = (0 < (theByteArrey[theArrayIndex] & theBitTableP[theBitIndex]));
		}else{
			throw new IndexOutOfRangeException ("Get position out of range.");
		}
		
		return theValue;
	}
	
	public static void SetInt(byte[] theByteArrey, int thePosition, int theLength, int theValue){
		
		// Writes from the last bit backwards, lowest bit first: SetInt at 3 with length 4 and
		// value 5 sets positions 6, 5, 4, 3 to 1, 0, 1, 0; bits of the value beyond the length are
		// dropped.
		int theBitPosition = thePosition + theLength -1;
		int theBitValue = theValue;
		for(int I = 0; I < theLength; I++){
			
			SetBit(theByteArrey, (theBitPosition - I), (0 < theBitValue % 2));
			theBitValue /= 2;
		}
	}
	
	public static int GetInt(byte[] theByteArrey, int thePosition, int theLength){
		
		int theIntValue = 0;
		for(int I = 0; I < theLength; I++){
			theIntValue *= 2;
			if(GetBit(theByteArrey, thePosition + I)) theIntValue++;
		}
		
		return theIntValue;
	}
}
