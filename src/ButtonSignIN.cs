/*
 * Keeps a sign-in button in step with the social login state by relabeling it and pointing its
 * release message at PlusLogIn or PlusLogOut.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;


public class ButtonSignIN : MonoBehaviour {
public tk2dTextMesh noticeText;
public tk2dUIItem SignInButton;

private string updatedtext;

IEnumerator Start () {
// Each pass yields twice, so the state is re-read about every other frame.
while (true) {
yield return StartCoroutine(ListenForSignin());
yield return StartCoroutine(NoticeTextUpdater(updatedtext));
}
}

IEnumerator ListenForSignin() {
if (Social.localUser.authenticated) {
	updatedtext = "SIGN OUT";
	SignInButton.SendMessageOnReleaseMethodName = "PlusLogOut";
}
else {
	updatedtext = "SIGN IN";
	SignInButton.SendMessageOnReleaseMethodName = "PlusLogIn";
}
yield return null;
}

IEnumerator NoticeTextUpdater(string updated) {
	noticeText.text = updated;
	yield return null;
}

// Release handlers named by ListenForSignin.
void PlusLogIn() {
	// The result callback is empty; the next pass of Start's loop shows the new state.
	Social.localUser.Authenticate((bool success) => { });
}

void PlusLogOut() {
	GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
}
}
