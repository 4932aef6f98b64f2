/*
 * Builds a level at wake-up by shuffling the room prefabs and placing roomsNum of them left to
 * right from zero, parented to this object. A link piece comes before each room whose index mod 7
 * is even. A final link with its Goal child enabled closes the row.
 */
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public int roomsNum = 5;
    private float roomlen = 50;
    private float linklen = 30;

    public Transform zero;
    public GameObject[] grids;
    public GameObject linkRoom;
    Vector3 nowPosition;

    private void Awake() {
        RoomRandomGenerate();
    }

    public void RoomRandomGenerate(){
        nowPosition = zero.position;
        Shuffle(grids);
        for (int i = 0; i < roomsNum; ++i){
            // j wraps every 7, so grids needs at least min(roomsNum, 7) entries. With 5 rooms, the
            // x offsets are link 0, room 30, room 80, link 130, room 160, room 210, link 260, room
            // 290 and final link 340.
            int j = i % 7;
            if(j % 2 == 0){
                GameObject linkTemp = Instantiate(linkRoom, nowPosition, Quaternion.identity);
                linkTemp.transform.parent = this.transform;
                nowPosition += new Vector3(linklen, 0, 0);
                linkTemp.SetActive(true);
            }
            GameObject temp = Instantiate(grids[j], nowPosition, Quaternion.identity);
            temp.transform.parent = this.transform;
            nowPosition += new Vector3(roomlen, 0, 0);
            temp.SetActive(true);
        }
        GameObject linkTemp1 = Instantiate(linkRoom, nowPosition, Quaternion.identity);
        linkTemp1.transform.parent = this.transform;
        nowPosition += new Vector3(linklen, 0, 0);
        linkTemp1.SetActive(true);
        linkTemp1.transform.Find("Goal").gameObject.SetActive(true);
    }

    private void Shuffle<T>(T[] array){
        int n = array.Length;
        for (var i = 0; i < n; i++)
        {
            // This is a Fisher–Yates shuffle. Range with int bounds excludes the maximum, so r is
            // picked from i to n - 1.
            var r = i + UnityEngine.Random.Range(0, n - i);
            var t = array[r];
            array[r] = array[i];
            array[i] = t;
        }
    }
}
