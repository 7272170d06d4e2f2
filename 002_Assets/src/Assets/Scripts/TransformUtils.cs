/*
 * Finds a direct child by exact name and returns the first match, or null; grandchildren are not
 * searched.
 */
using UnityEngine;

public class TransformUtils {
    public Transform GetChildByName(string name, Transform thisTransform) {
        for(int i=0; i< thisTransform.childCount; i++) {
            if(thisTransform.GetChild(i).name==name) {
                return thisTransform.GetChild(i);
            }
        }

        return null;
    }
}
