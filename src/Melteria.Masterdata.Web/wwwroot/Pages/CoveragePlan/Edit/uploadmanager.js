// Uploads a chosen benefits file through /CoveragePlan/Upload and adds it to the form's coverage
// plan documents; the x of a listed document removes it.
function onUploadingDocumentEvent(event) {
    var input = event.target;
    var form = input.closest('form');
    var body = new FormData();
    body.append('FormFile', input.files[0]);
    body.append('__RequestVerificationToken', form.querySelector('[name="__RequestVerificationToken"]').value);
    fetch('/CoveragePlan/Upload', { method: 'POST', credentials: 'same-origin', body: body }).then(function (response) {
        return response.json();
    }).then(function (file) {
        var list = form.querySelector('[ctag="ListOfDocumentDtos"]');
        var index = form.querySelectorAll('.uploaded-document').length;
        var prefix = 'teState.CoveragePlanDocuments[' + index + '].';
        var item = document.createElement('div');
        item.className = 'list-group-item p-3 uploaded-document';
        item.textContent = file.originalName;
        [['DocumentName', file.originalName], ['NumberOfFiles', 1], ['DownloadTokens[0]', file.fileName]].forEach(function (field) {
            var hidden = document.createElement('input');
            hidden.type = 'hidden';
            hidden.name = prefix + field[0];
            hidden.value = field[1];
            item.appendChild(hidden);
        });
        var noDocuments = document.getElementById('noDocumentsFound');
        if (noDocuments) { noDocuments.remove(); }
        list.appendChild(item);
        input.value = '';
    });
}

document.addEventListener('click', function (event) {
    if (event.target.getAttribute('ctag') === 'removeBtn') {
        event.target.closest('.list-group-item').remove();
    }
});
