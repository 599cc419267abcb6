/*
 * Plain record of a particle definition: its IDs, image ID and sbyte display settings.
 */
using UnityEngine;

public class ParticalInfo {
	public short version = 0;
	public short ID;
	public short IDImg;
	public sbyte style;
	public sbyte color;
	public sbyte rotation;
	public sbyte size;
	public sbyte count;
	public sbyte typePar;
	public ParticalInfo(){

	}
	public ParticalInfo(short ID1, sbyte typePar1){
		ID = ID1;
		typePar = typePar1;
	}
}
