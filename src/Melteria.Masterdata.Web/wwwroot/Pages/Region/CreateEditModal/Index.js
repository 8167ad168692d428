// Puts the cursor in the region's name when the dialog opens.
document.querySelector('#createEditForm #name').focus();
