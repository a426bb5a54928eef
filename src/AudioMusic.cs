/*
 * Component whose Start and Update hooks contain no code.
 */
using UnityEngine;

public class AudioMusic : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{

	}
}
